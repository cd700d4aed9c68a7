/*
 * Holds links to an inverter photo and a switchboard photo for an installation.
 */
using System;

namespace Quanotia.Contracts.Api
{
    public class PhotoSummaryDto
    {
        /// <summary>
        /// With the empty constructor the object is filled through the setters, and both links stay
        /// null until they are set.
        /// </summary>
        public PhotoSummaryDto()
        {
        }

        public PhotoSummaryDto(Uri inverter, Uri switchboard)
        {
            Inverter = inverter;
            Switchboard = switchboard;
        }

        public Uri Inverter { get; set; }
        public Uri Switchboard { get; set; }
    }
}
