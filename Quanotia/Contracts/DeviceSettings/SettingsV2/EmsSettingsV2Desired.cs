/*
 * Holds the desired EMS values of a settings V2 device as one immutable snapshot and compares
 * snapshots value by value. Json.NET builds an instance through the constructor marked
 * JsonConstructor from the fifteen values it takes. It then fills the four relay and grid profile
 * properties through their private setters, which it can reach because they are marked
 * JsonProperty. Equals and GetHashCode walk the same nineteen properties, so two instances read
 * from identical JSON compare equal and hash alike.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// Desired EMS settings of a settings V2 device: network, telemetry rates, relay 1 and the grid
    /// profile. Every value is nullable; null means not set.
    /// </summary>
    public sealed class EmsSettingsV2Desired : IEquatable<EmsSettingsV2Desired>
    {
        /// <summary>
        /// Passes null for all fifteen constructor values, and the four JsonProperty setters are
        /// never called, so every property is null. Each read builds a new instance, and two
        /// Defaults compare equal by value, not by reference.
        /// </summary>
        public static EmsSettingsV2Desired Default => new EmsSettingsV2Desired(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);

        /// <summary>
        /// Json.NET uses this constructor when reading JSON. Relay1Name, Relay1Installed,
        /// GridProfileId and GridProfileCorrelationId are not among its parameters, so they are set
        /// afterwards through their setters. An instance built in code leaves those four null,
        /// because nothing in this class assigns them.
        /// </summary>
        [JsonConstructor]
        public EmsSettingsV2Desired(string staticIp, string staticSubnetMask, string staticGatewayIp, string staticDnsServer, bool? dhcp,
            string roleCapabilities, int? telemetryBand1Seconds, int? telemetryBand2Seconds, int? telemetryBand3Seconds,
            int? telemetryBand4Seconds, int? telemetryBand5Seconds, int? telemetryBand6Seconds, int? telemetryBandCommissioningSeconds,
            int? telemetryRateDefaultSeconds, int? telemetryRateRelayActiveSeconds)
        {
            StaticIp = staticIp;
            StaticSubnetMask = staticSubnetMask;
            StaticGatewayIp = staticGatewayIp;
            StaticDnsServer = staticDnsServer;
            Dhcp = dhcp;
            RoleCapabilities = roleCapabilities;
            TelemetryBand1Seconds = telemetryBand1Seconds;
            TelemetryBand2Seconds = telemetryBand2Seconds;
            TelemetryBand3Seconds = telemetryBand3Seconds;
            TelemetryBand4Seconds = telemetryBand4Seconds;
            TelemetryBand5Seconds = telemetryBand5Seconds;
            TelemetryBand6Seconds = telemetryBand6Seconds;
            TelemetryBandCommissioningSeconds = telemetryBandCommissioningSeconds;
            TelemetryRateDefaultSeconds = telemetryRateDefaultSeconds;
            TelemetryRateRelayActiveSeconds = telemetryRateRelayActiveSeconds;
        }

        public string StaticIp { get; }
        public string StaticSubnetMask { get; }
        public string StaticGatewayIp { get; }
        public string StaticDnsServer { get; }
        public bool? Dhcp { get; }
        public string RoleCapabilities { get; }
        public int? TelemetryBand1Seconds { get; }
        public int? TelemetryBand2Seconds { get; }
        public int? TelemetryBand3Seconds { get; }
        public int? TelemetryBand4Seconds { get; }
        public int? TelemetryBand5Seconds { get; }
        public int? TelemetryBand6Seconds { get; }
        public int? TelemetryBandCommissioningSeconds { get; }

        /// <summary>
        /// The device's telemetry rate, "v2.ems.TelemetryRate".
        /// </summary>
        [JsonProperty("TelemetryRate")]
        public int? TelemetryRateDefaultSeconds { get; }

        public int? TelemetryRateRelayActiveSeconds { get; }

        /// <summary>
        /// The setter is private, so after construction only Json.NET, acting through the
        /// JsonProperty attribute, writes this property. The same holds for the three properties
        /// below.
        /// </summary>
        [JsonProperty]
        public string Relay1Name { get; private set; }

        [JsonProperty]
        public bool? Relay1Installed { get; private set; }

        [JsonProperty]
        public string GridProfileId { get; private set; }

        [JsonProperty]
        public string GridProfileCorrelationId { get; private set; }

        public override bool Equals(object obj) => Equals(obj as EmsSettingsV2Desired);

        /// <summary>
        /// Nullable values compare with lifted ==, so null equals null but differs from any value;
        /// for example, Dhcp null against Dhcp false makes the instances unequal. Strings compare
        /// ordinally and case-sensitively. A null other, or an object of another type passed
        /// through Equals(object), gives false.
        /// </summary>
        public bool Equals(EmsSettingsV2Desired other)
        {
            return other != null &&
                   StaticIp == other.StaticIp &&
                   StaticSubnetMask == other.StaticSubnetMask &&
                   StaticGatewayIp == other.StaticGatewayIp &&
                   StaticDnsServer == other.StaticDnsServer &&
                   Dhcp == other.Dhcp &&
                   RoleCapabilities == other.RoleCapabilities &&
                   TelemetryBand1Seconds == other.TelemetryBand1Seconds &&
                   TelemetryBand2Seconds == other.TelemetryBand2Seconds &&
                   TelemetryBand3Seconds == other.TelemetryBand3Seconds &&
                   TelemetryBand4Seconds == other.TelemetryBand4Seconds &&
                   TelemetryBand5Seconds == other.TelemetryBand5Seconds &&
                   TelemetryBand6Seconds == other.TelemetryBand6Seconds &&
                   TelemetryBandCommissioningSeconds == other.TelemetryBandCommissioningSeconds &&
                   TelemetryRateDefaultSeconds == other.TelemetryRateDefaultSeconds &&
                   TelemetryRateRelayActiveSeconds == other.TelemetryRateRelayActiveSeconds &&
                   Relay1Name == other.Relay1Name &&
                   Relay1Installed == other.Relay1Installed &&
                   GridProfileId == other.GridProfileId &&
                   GridProfileCorrelationId == other.GridProfileCorrelationId;
        }

        /// <summary>
        /// Adds the same nineteen properties that Equals compares, so equal instances always hash
        /// alike. A property added to one of the two members but not the other breaks dictionaries
        /// and hash sets keyed on this type.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(StaticIp);
            hash.Add(StaticSubnetMask);
            hash.Add(StaticGatewayIp);
            hash.Add(StaticDnsServer);
            hash.Add(Dhcp);
            hash.Add(RoleCapabilities);
            hash.Add(TelemetryBand1Seconds);
            hash.Add(TelemetryBand2Seconds);
            hash.Add(TelemetryBand3Seconds);
            hash.Add(TelemetryBand4Seconds);
            hash.Add(TelemetryBand5Seconds);
            hash.Add(TelemetryBand6Seconds);
            hash.Add(TelemetryBandCommissioningSeconds);
            hash.Add(TelemetryRateDefaultSeconds);
            hash.Add(TelemetryRateRelayActiveSeconds);
            hash.Add(Relay1Name);
            hash.Add(Relay1Installed);
            hash.Add(GridProfileId);
            hash.Add(GridProfileCorrelationId);
            return hash.ToHashCode();
        }
    }
}
