/*
 * Holds the ARM and DSP firmware versions an inverter reports, using the same copy, JSON and
 * value-equality pattern as the desired settings. It can also list where these versions differ
 * from a desired settings object.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings
{
    public sealed class InverterFirmwareReportedSettings : IEquatable<InverterFirmwareReportedSettings>
    {
        public InverterFirmwareReportedSettings(InverterFirmwareReportedSettings f) : this(f.ARM, f.DSP)
        {
        }

        [JsonConstructor]
        public InverterFirmwareReportedSettings(string arm, string dsp)
        {
            ARM = arm;
            DSP = dsp;
        }

        public string ARM { get; set; }

        public string DSP { get; set; }
        public override bool Equals(object obj)
        {
            return Equals(obj as InverterFirmwareReportedSettings);
        }

        public override int GetHashCode()
        {
            int hashCode = -1745363571;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ARM);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DSP);
            return hashCode;
        }

        public bool Equals(InverterFirmwareReportedSettings other)
        {
            return other != null &&
                   ARM == other.ARM &&
                   DSP == other.DSP;
        }

        /// <summary>
        /// Either argument may be null; the null-conditional reads then pass null for that side.
        /// Only ARM and DSP are passed on, because the token, force flag and grace periods have no
        /// reported counterpart. ConfigurationDifference.Add decides what goes into the list.
        /// </summary>
        internal static IEnumerable<ConfigurationDifference> GetDifferences(InverterFirmwareReportedSettings reported, InverterFirmwareDesiredSettings desired)
        {
            var differences = new List<ConfigurationDifference>() { };

            ConfigurationDifference.Add(differences, nameof(ARM), desired?.ARM, reported?.ARM);
            ConfigurationDifference.Add(differences, nameof(DSP), desired?.DSP, reported?.DSP);

            return differences;
        }
    }
}
