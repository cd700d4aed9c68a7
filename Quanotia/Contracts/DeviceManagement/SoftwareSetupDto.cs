/*
 * Carries the data of a software setup exchange. A base request holds model name, RossVersion and
 * firmware version, and a device request adds a device id and serial number. A result reports
 * minimum required and current versions, a comment, the update status, the time of the last update
 * request and whether the watchdog responds. The request types are mutable and have parameterless
 * constructors, while the result is fixed at construction.
 */
using System;

namespace Quanotia.Contracts.DeviceManagement
{
    public class SoftwareSetupRequestDeviceDto : SoftwareSetupRequestDto
    {
        public SoftwareSetupRequestDeviceDto()
        {
        }

        /// <summary>
        /// This model-and-serial form leaves RossVersion, FirmwareVersion and DeviceId null.
        /// </summary>
        public SoftwareSetupRequestDeviceDto(string modelName, string serialNumber) : base(modelName, null, null)
        {
            SerialNumber = serialNumber;
        }

        public SoftwareSetupRequestDeviceDto(string deviceId, string modelName, string rossVersion,
            string firmwareVersion, string serialNumber) : base(modelName, rossVersion, firmwareVersion)
        {
            DeviceId = deviceId;
            SerialNumber = serialNumber;
        }

        public string DeviceId { get; set; }

        public string SerialNumber { get; set; }
    }

    public class SoftwareSetupRequestDto
    {
        public SoftwareSetupRequestDto()
        {
        }

        public SoftwareSetupRequestDto(string modelName, string rossVersion, string firmwareVersion)
        {
            ModelName = modelName;
            RossVersion = rossVersion;
            FirmwareVersion = firmwareVersion;
        }

        public string ModelName { get; set; }
        public string RossVersion { get; set; }
        public string FirmwareVersion { get; set; }
    }

    public class SoftwareSetupResultDto
    {
        /// <summary>
        /// Every value is set here, and because the properties are get-only the result cannot
        /// change afterwards.
        /// </summary>
        public SoftwareSetupResultDto(Version minimumRequiredVersion, Version currentVersion, string comment,
            SoftwareUpdateStatus updateStatus,
            DateTime? latestUpdateRequestedUtc,
            bool? watchdogResponding)
        {
            MinimumRequiredVersion = minimumRequiredVersion;
            CurrentVersion = currentVersion;
            Comment = comment;
            UpdateStatus = updateStatus;
            LatestUpdateRequestedUtc = latestUpdateRequestedUtc;
            WatchdogResponding = watchdogResponding;
        }

        public Version MinimumRequiredVersion { get; }
        public Version CurrentVersion { get; }
        public string Comment { get; }
        public SoftwareUpdateStatus UpdateStatus { get; }
        public DateTime? LatestUpdateRequestedUtc { get; }
        public bool? WatchdogResponding { get; }
    }
}
