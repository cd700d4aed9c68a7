/*
 * Desired and reported software versions together with a list of update error strings.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class SoftwareUpdateProgressDto
    {
        public Version DesiredVersion { get; set; }

        public Version ReportedVersion { get; set; }

        public List<string> UpdateErrors { get; set; }
    }
}
