/*
 * Holds the EMS values a settings V2 device reports as one immutable snapshot. Json.NET builds it
 * through its constructor, and its five properties are compared by value. Its relay and grid
 * profile properties have the same names and types as the ones EmsSettingsV2Desired fills from
 * JSON.
 */
using System;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// EMS settings reported by a settings V2 device: relay 1, the grid profile and the EMS
    /// firmware version.
    /// </summary>
    public sealed class EmsSettingsV2Reported : IEquatable<EmsSettingsV2Reported>
    {
        [JsonConstructor]
        public EmsSettingsV2Reported(string relay1Name, bool? relay1Installed, string gridProfileId, string gridProfileCorrelationId, string emsFirmwareVersion)
        {
            Relay1Name = relay1Name;
            Relay1Installed = relay1Installed;
            GridProfileId = gridProfileId;
            GridProfileCorrelationId = gridProfileCorrelationId;
            EMSFirmwareVersion = emsFirmwareVersion;
        }

        public string Relay1Name { get; }
        public bool? Relay1Installed { get; }
        public string GridProfileId { get; }
        public string GridProfileCorrelationId { get; }
        public string EMSFirmwareVersion { get; }

        public override bool Equals(object obj) => Equals(obj as EmsSettingsV2Reported);

        /// <summary>
        /// Strings compare ordinally, and nullable bools compare with lifted ==, so null matches
        /// only null. A null other gives false.
        /// </summary>
        public bool Equals(EmsSettingsV2Reported other)
        {
            return other != null &&
                   Relay1Name == other.Relay1Name &&
                   Relay1Installed == other.Relay1Installed &&
                   GridProfileId == other.GridProfileId &&
                   GridProfileCorrelationId == other.GridProfileCorrelationId &&
                   EMSFirmwareVersion == other.EMSFirmwareVersion;
        }

        /// <summary>
        /// Combines the same five properties that Equals compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Relay1Name, Relay1Installed, GridProfileId, GridProfileCorrelationId, EMSFirmwareVersion);
    }
}
