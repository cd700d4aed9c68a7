/*
 * Like the plain update progress DTO, except that each update entry carries a code and an optional
 * percentage.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class SoftwareUpdateProgressExtendedDto
    {
        public Version DesiredVersion { get; set; }

        public Version ReportedVersion { get; set; }

        public List<UpdateProgressDto> UpdateErrors { get; set; }
    }

    public class UpdateProgressDto
    {
        public string Code { get; set; }
        /// <summary>
        /// Expected range is 0 to 100. Null means no percentage was reported, and nothing here
        /// checks the range.
        /// </summary>
        public int? ProgressPercentage0to100 { get; set; }
    }
}
