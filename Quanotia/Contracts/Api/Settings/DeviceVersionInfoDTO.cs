using Newtonsoft.Json;
using Quanotia.Utils;
using System;

namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// Ross and watchdog version strings. Equality ignores case and compares the raw strings, not
    /// the parsed versions.
    /// </summary>
    public class DeviceVersionInfoDTO : IEquatable<DeviceVersionInfoDTO>
    {
        public DeviceVersionInfoDTO()
        {
        }

        public DeviceVersionInfoDTO(string rossVersion, string watchdogVersion)
        {
            RossVersion = rossVersion;
            WatchdogVersion = watchdogVersion;
        }

        /// <summary>
        /// Gets or sets Ross version
        /// </summary>
        public string RossVersion { get; set; }

        /// <summary>
        /// Gets or sets Watchdog version
        /// </summary>
        public string WatchdogVersion { get; set; }

        /// <summary>
        /// This is a cache for GetSoftwareVersion, so it is not serialized. It is not reset when
        /// RossVersion changes after the first call.
        /// </summary>
        [JsonIgnore]
        private RossVersion SoftwareRossVersion { get; set; }

        /// <summary>
        /// Builds the value lazily once from ParseRossVersion, and later calls return the same
        /// instance.
        /// </summary>
        public RossVersion GetSoftwareVersion()
        {
            if (this.SoftwareRossVersion == null)
            {
                this.SoftwareRossVersion = new RossVersion(this.ParseRossVersion());
            }

            return this.SoftwareRossVersion;
        }

        /// <summary>
        /// Get Parsed version of RossVersion field, empty version if parsing failed
        /// </summary>
        /// <returns>Parsed Ross version, empty version if parsing failed</returns>
        public Version ParseRossVersion()
        {
            try
            {
                // System.Version needs two to four numeric parts. A value like "5" or "1.x" throws
                // and falls back to 0.0.
                return string.IsNullOrEmpty(RossVersion) ? new Version() : new Version(RossVersion);
            }
            catch
            {
                return new Version();
            }
        }

        /// <summary>
        /// Get Parsed version of WatchdogVersion field, empty version if parsing failed
        /// </summary>
        /// <returns>Parsed Watchdog version, empty version if parsing failed</returns>
        public Version ParseWatchdogVersion()
        {
            try
            {
                return string.IsNullOrEmpty(WatchdogVersion) ? new Version() : new Version(WatchdogVersion);
            }
            catch
            {
                return new Version();
            }
        }

        /// <summary>
        /// Indicates whether Ross and Watchdog versions are valid.
        /// </summary>
        public bool IsVersionInfoValid()
        {
            // A version string is valid only when it round-trips exactly through Version.ToString.
            // For example, "1.02" parses but prints as "1.2", so it counts as invalid. Empty
            // strings count as valid.
            return (string.IsNullOrEmpty(RossVersion) || ParseRossVersion().ToString().Equals(RossVersion)) &&
                (string.IsNullOrEmpty(WatchdogVersion) || ParseWatchdogVersion().ToString().Equals(WatchdogVersion));
        }

        public bool Equals(DeviceVersionInfoDTO other)
        {
            return string.Compare(RossVersion, other.RossVersion, true) == 0 &&
                   string.Compare(WatchdogVersion, other.WatchdogVersion, true) == 0;
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a derived type never equals a base instance.
            if (obj.GetType() != this.GetType()) return false;

            return Equals(obj as DeviceVersionInfoDTO);
        }

        public override int GetHashCode()
        {
            return (RossVersion?.GetHashCode() ?? 0) | (WatchdogVersion?.GetHashCode() ?? 0);
        }
    }
}
