/*
 * Holds the firmware versions an inverter should run, one for the ARM image and one for the DSP
 * image, with a token, an optional force flag and a grace period in seconds for each image.
 * Newtonsoft.Json builds it through the attributed constructor, and value equality with a matching
 * hash lets instances be compared or used as keys.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings
{
    public sealed class InverterFirmwareDesiredSettings : IEquatable<InverterFirmwareDesiredSettings>
    {
        /// <summary>
        /// Copies every property, so it throws NullReferenceException when f is null; the strings
        /// are shared rather than duplicated, which is harmless because strings are immutable.
        /// </summary>
        public InverterFirmwareDesiredSettings(InverterFirmwareDesiredSettings f) : this(f.ARM, f.DSP, f.Token, f.Force, f.GracePeriodArmInSeconds, f.GracePeriodDspInSeconds)
        {
        }

        /// <summary>
        /// Newtonsoft.Json binds JSON members to these parameters by name.
        /// </summary>
        [JsonConstructor]
        public InverterFirmwareDesiredSettings(string arm, string dsp, string token, bool? force, uint? gracePeriodArmInSeconds, uint? gracePeriodDspInSeconds)
        {
            ARM = arm;
            DSP = dsp;
            Token = token;
            Force = force;
            GracePeriodArmInSeconds = gracePeriodArmInSeconds;
            GracePeriodDspInSeconds = gracePeriodDspInSeconds;
        }

        public string ARM { get; set; }

        public string DSP { get; set; }

        public string Token { get; set; }

        public bool? Force { get; set; }

        public uint? GracePeriodArmInSeconds { get; set; }

        public uint? GracePeriodDspInSeconds { get; set; }

        public override bool Equals(object obj)
        {
            // A null argument or one of another type becomes null through the cast, so the result
            // is false.
            return Equals(obj as InverterFirmwareDesiredSettings);
        }

        public bool Equals(InverterFirmwareDesiredSettings other)
        {
            // Strings compare ordinally and case-sensitively, and nullable members are equal only
            // when both are null or both hold the same value, so a null grace period differs from
            // 0.
            return other != null &&
                   ARM == other.ARM &&
                   DSP == other.DSP &&
                   Token == other.Token &&
                   Force == other.Force &&
                   GracePeriodArmInSeconds == other.GracePeriodArmInSeconds &&
                   GracePeriodDspInSeconds == other.GracePeriodDspInSeconds;
        }

        public override int GetHashCode()
        {
            // Mixes the same six members that Equals compares, so equal instances hash alike; a
            // member added to Equals must be added here too.
            int hashCode = -1745363571;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ARM);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DSP);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Token);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(Force);
            hashCode = hashCode * -1521134295 + EqualityComparer<uint?>.Default.GetHashCode(GracePeriodArmInSeconds);
            hashCode = hashCode * -1521134295 + EqualityComparer<uint?>.Default.GetHashCode(GracePeriodDspInSeconds);
            return hashCode;
        }
    }
}
