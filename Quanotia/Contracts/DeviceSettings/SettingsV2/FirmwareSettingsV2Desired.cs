/*
 * Holds one immutable firmware block, built by Json.NET through the JsonConstructor, with each
 * property bound to its camel-case JSON name. Blocks compare by value over their four properties.
 * The class is not sealed, and FirmwareSettingsV2Reported derives from it without adding fields,
 * so a desired block and a reported block holding the same values compare equal in both
 * directions.
 */
using System;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// A firmware block of settings V2 ("inverterFirmware", "commsFirmware", "meterFirmware"): the
    /// version to install, where to fetch it and how often to retry.
    /// </summary>
    public class FirmwareSettingsV2Desired : IEquatable<FirmwareSettingsV2Desired>
    {
        [JsonConstructor]
        public FirmwareSettingsV2Desired(string version, string url, int? maxAttempts, int? attemptInterval)
        {
            Version = version;
            Url = url;
            MaxAttempts = maxAttempts;
            AttemptInterval = attemptInterval;
        }

        [JsonProperty("version")]
        public string Version { get; }

        [JsonProperty("url")]
        public string Url { get; }

        [JsonProperty("maxAttempts")]
        public int? MaxAttempts { get; }

        [JsonProperty("attemptInterval")]
        public int? AttemptInterval { get; }

        public override bool Equals(object obj) => Equals(obj as FirmwareSettingsV2Desired);

        public bool Equals(FirmwareSettingsV2Desired other)
        {
            return other != null &&
                   Version == other.Version &&
                   Url == other.Url &&
                   MaxAttempts == other.MaxAttempts &&
                   AttemptInterval == other.AttemptInterval;
        }

        /// <summary>
        /// Combines the four properties Equals compares, so equal blocks hash alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Version, Url, MaxAttempts, AttemptInterval);
    }
}
