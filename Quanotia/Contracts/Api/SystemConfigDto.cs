/*
 * Describes a device's serial number, model, model display name and software and firmware
 * versions, and derives a RossVersion from the software version.
 */
using System;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api
{
    public class SystemConfigDto
    {
        public SystemConfigDto(string serialNumber, string model, string modelDisplayName, string softwareVersion, string firmwareVersion)
        {
            SerialNumber = serialNumber;
            Model = model;
            ModelDisplayName = modelDisplayName;
            SoftwareVersion = softwareVersion;
            FirmwareVersion = firmwareVersion;
        }

        public string SerialNumber { get; }
        public string Model { get; }
        public string ModelDisplayName { get; }
        public string SoftwareVersion { get; }
        public string FirmwareVersion { get; }

        /// <summary>
        /// The version is taken from a fresh RossVersion built on each read, so it always follows
        /// SoftwareVersion.
        /// </summary>
        public Version RossVersion => RossVersionType.RossVersionNumber;

        /// <summary>
        /// The full name Quanotia.Utils.RossVersion is needed because the property above is also
        /// named RossVersion, which would otherwise hide the type. A new instance is built from
        /// SoftwareVersion on every access.
        /// </summary>
        public Quanotia.Utils.RossVersion RossVersionType => new Quanotia.Utils.RossVersion(SoftwareVersion);
    }
}
