/*
 * Holds the connectivity settings a device reports back and lists how they differ from a
 * ConnectivityDesiredSettings. Every setter is private, so values are fixed once constructed. The
 * three thresholds may be null, while the telemetry period is a plain int. GetDifferences passes
 * each desired/reported pair through ConfigurationDifference.Add, the same filter used for the
 * battery settings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    public class ConnectivityReportedSettings : IEquatable<ConnectivityReportedSettings>
    {
        public ConnectivityReportedSettings(
            int? bluetoothThresholdInMinutes, 
            int? networkThresholdInMinutes,
            int? inverterThresholdInSeconds,
            int telemetryPeriodInSeconds,
            string hubCmd)
        {
            BluetoothThresholdInMinutes = bluetoothThresholdInMinutes;
            NetworkThresholdInMinutes = networkThresholdInMinutes;
            InverterThresholdInSeconds = inverterThresholdInSeconds;
            TelemetryPeriodInSeconds = telemetryPeriodInSeconds;
            HubCmd = hubCmd;
        }

        [JsonProperty]
        public int? BluetoothThresholdInMinutes { get; private set; }
        
        [JsonProperty]
        public int? NetworkThresholdInMinutes { get; private set; }
        
        [JsonProperty]
        public int? InverterThresholdInSeconds { get; private set; }
        
        [JsonProperty]
        public int TelemetryPeriodInSeconds { get; private set; }
        
        [JsonProperty]
        public string HubCmd { get; private set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as ConnectivityReportedSettings);
        }

        public bool Equals(ConnectivityReportedSettings other)
        {
            // TelemetryPeriodInSeconds is an int, implicitly converted for the int? comparer,
            // which gives the same result as a plain int comparison.
            return other != null &&
                   EqualityComparer<int?>.Default.Equals(BluetoothThresholdInMinutes, other.BluetoothThresholdInMinutes) &&
                   EqualityComparer<int?>.Default.Equals(NetworkThresholdInMinutes, other.NetworkThresholdInMinutes) &&
                   EqualityComparer<int?>.Default.Equals(InverterThresholdInSeconds, other.InverterThresholdInSeconds) &&
                   EqualityComparer<int?>.Default.Equals(TelemetryPeriodInSeconds, other.TelemetryPeriodInSeconds) &&
                   HubCmd == other.HubCmd;
        }

        public override int GetHashCode()
        {
            var hashCode = 1176746268;
            // Only the seed is multiplied. The five field hashes are then added on top, with a
            // null threshold or a null HubCmd contributing 0. Equal objects still get equal
            // hashes.
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(BluetoothThresholdInMinutes) +
                EqualityComparer<int?>.Default.GetHashCode(NetworkThresholdInMinutes) + EqualityComparer<int?>.Default.GetHashCode(InverterThresholdInSeconds)
                + EqualityComparer<int?>.Default.GetHashCode(TelemetryPeriodInSeconds) + EqualityComparer<string>.Default.GetHashCode(HubCmd);
            return hashCode;
        }

        /// <summary>
        /// The desired thresholds are non-nullable ints, so they are always compared, and a null
        /// reported threshold always produces an entry such as "BluetoothThresholdInMinutes 2 vs
        /// null". The telemetry period and HubCmd are skipped whenever the desired value is null.
        /// </summary>
        internal IEnumerable<ConfigurationDifference> GetDifferences(ConnectivityDesiredSettings desired)
        {
            var result = new List<ConfigurationDifference>();

            ConfigurationDifference.Add(result, nameof(BluetoothThresholdInMinutes), desired.BluetoothThresholdInMinutes, BluetoothThresholdInMinutes);
            ConfigurationDifference.Add(result, nameof(NetworkThresholdInMinutes), desired.NetworkThresholdInMinutes, NetworkThresholdInMinutes);
            ConfigurationDifference.Add(result, nameof(InverterThresholdInSeconds), desired.InverterThresholdInSeconds, InverterThresholdInSeconds);
            ConfigurationDifference.Add(result, nameof(TelemetryPeriodInSeconds), desired.TelemetryPeriodInSeconds, TelemetryPeriodInSeconds);
            // Boxed strings compare by content here, so equal text in separate string instances is
            // not reported.
            ConfigurationDifference.Add(result, nameof(HubCmd), desired.HubCmd, HubCmd); 

            return result;
        }
    }
}
