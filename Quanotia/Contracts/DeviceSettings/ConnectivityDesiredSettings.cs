/*
 * Describes the connectivity settings meant for a device: three thresholds, an optional telemetry
 * period and a hub command string, all compared by value. The private parameterless constructor,
 * marked for Json.NET, fills defaults of 2 minutes, 20 minutes, 5 seconds, no period and no
 * command through the main constructor. Default exposes that same set of defaults. A copy
 * constructor duplicates another instance field by field.
 * ConnectivityReportedSettings.GetDifferences reads these values to compare them against what a
 * device reports.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    public class ConnectivityDesiredSettings : IEquatable<ConnectivityDesiredSettings>
    {
        public ConnectivityDesiredSettings(
            int bluetoothThresholdInMinutes, 
            int networkThresholdInMinutes,
            int inverterThresholdInSeconds,
            int? telemetryPeriodInSeconds,
            string hubCmd)
        {
            BluetoothThresholdInMinutes = bluetoothThresholdInMinutes;
            NetworkThresholdInMinutes = networkThresholdInMinutes;
            InverterThresholdInSeconds = inverterThresholdInSeconds;
            TelemetryPeriodInSeconds = telemetryPeriodInSeconds;
            HubCmd = hubCmd;
        }
        /// <summary>
        /// b must not be null. HubCmd is copied by reference, which is harmless because strings
        /// cannot be changed.
        /// </summary>
        public ConnectivityDesiredSettings(ConnectivityDesiredSettings b) 
            : this(
                b.BluetoothThresholdInMinutes,
                b.NetworkThresholdInMinutes,
                b.InverterThresholdInSeconds,
                b.TelemetryPeriodInSeconds,
                b.HubCmd)
        {
        }

        /// <summary>
        /// Json.NET runs this constructor and then assigns the properties present in the JSON
        /// through their setters, so any field missing from the payload keeps the default set here.
        /// </summary>
        [JsonConstructor]
        private ConnectivityDesiredSettings()
            : this(            
                bluetoothThresholdInMinutes: 2,
                networkThresholdInMinutes: 20,
                inverterThresholdInSeconds: 5,
                telemetryPeriodInSeconds: null,
                hubCmd: null)
        {
        }

        /// <summary>
        /// Returns a new instance on every read, so a caller that mutates it does not alter anyone
        /// else's defaults.
        /// </summary>
        public static ConnectivityDesiredSettings Default => new ConnectivityDesiredSettings();

        [JsonProperty("bluetoothThresholdInMinutes")]
        public int BluetoothThresholdInMinutes { get; set; }
        
        [JsonProperty("networkThresholdInMinutes")]
        public int NetworkThresholdInMinutes { get; set; }

        [JsonProperty("inverterThresholdInSeconds")]
        public int InverterThresholdInSeconds { get; set; }
        
        [JsonProperty]
        public int? TelemetryPeriodInSeconds { get; set; }
        
        [JsonProperty]
        public string HubCmd { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as ConnectivityDesiredSettings);
        }

        /// <summary>
        /// String == compares content ordinally, and two null HubCmd values are equal.
        /// </summary>
        public bool Equals(ConnectivityDesiredSettings other)
        {
            return other != null &&
                   BluetoothThresholdInMinutes == other.BluetoothThresholdInMinutes &&
                   NetworkThresholdInMinutes == other.NetworkThresholdInMinutes &&
                   InverterThresholdInSeconds == other.InverterThresholdInSeconds &&
                   TelemetryPeriodInSeconds == other.TelemetryPeriodInSeconds &&
                   HubCmd == other.HubCmd;
        }

        public override int GetHashCode()
        {
            var hashCode = -1223393760;
            hashCode = hashCode * -1521134295 + BluetoothThresholdInMinutes.GetHashCode();
            hashCode = hashCode * -1521134295 + NetworkThresholdInMinutes.GetHashCode();
            hashCode = hashCode * -1521134295 + InverterThresholdInSeconds.GetHashCode();
            hashCode = hashCode * -1521134295 + TelemetryPeriodInSeconds.GetHashCode();
            // The default string comparer returns 0 for null, so a null HubCmd hashes without
            // throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(HubCmd);
            return hashCode;
        }
    }
}
