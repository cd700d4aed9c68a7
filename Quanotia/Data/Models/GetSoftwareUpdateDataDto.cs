/*
 * Immutable bundle of a minimum required and a current System.Version, the time of the latest
 * update request, and two device id strings. All are passed in once through the constructor.
 */
using System;

namespace Quanotia.Data.Models
{
    public class GetSoftwareUpdateDataDto
    {
        public GetSoftwareUpdateDataDto(Version minimumRequiredVersion, Version currentVersion, DateTime? latestUpdateRequestedUtc, string wdDeviceId, string rossDeviceId)
        {
            MinimumRequiredVersion = minimumRequiredVersion;
            CurrentVersion = currentVersion;
            LatestUpdateRequestedUtc = latestUpdateRequestedUtc;
            WdDeviceId = wdDeviceId;
            RossDeviceId = rossDeviceId;
        }

        public Version MinimumRequiredVersion { get; }
        public Version CurrentVersion { get; }
        /// <summary>
        /// This is null when no update request time was supplied.
        /// </summary>
        public DateTime? LatestUpdateRequestedUtc { get; }
        public string WdDeviceId { get; }
        public string RossDeviceId { get; }
    }
}
