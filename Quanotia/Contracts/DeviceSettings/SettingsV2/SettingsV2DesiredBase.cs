/*
 * Holds the nine settings sections common to desired device settings: an ems section, a relay
 * section and seven free-form dictionaries keyed by JSON name. Every section is passed to one
 * constructor and never changes afterwards, and the two shorter constructors forward to it with
 * nulls. Equals compares the sections one by one, and GetHashCode folds in the same sections in
 * the same order, so equal instances hash alike. SettingsV2Desired extends this type and reuses
 * both members through base calls.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Quanotia.Utils;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    public class SettingsV2DesiredBase : IEquatable<SettingsV2DesiredBase>
    {
        /// <summary>
        /// Each constant matches the key in the JsonProperty attribute of one property below, so
        /// the two must be changed together.
        /// </summary>
        public const string EmsSettingsName = "ems";
        public const string InverterSettingsName = "inverter";
        public const string InverterControlSettingsName = "inverterControl";
        public const string SmartRelaySettingsName = "relaySettings";
        public const string SiteSettingsName = "site";
        public const string BatteryManagerSettingsName = "batteryManager";
        public const string Battery1ManagerSettingsName = "battery1Manager";
        public const string Battery2ManagerSettingsName = "battery2Manager";
        public const string ConstraintsName = "constraints";

        /// <summary>
        /// Each read creates a new instance with every section null, unlike
        /// SettingsV2Desired.Default, which fills in the ems and schedule sections.
        /// </summary>
        public static SettingsV2DesiredBase Default => new SettingsV2DesiredBase();

        [JsonProperty("ems")]
        public EmsSettingsV2Desired EmsSettings { get; }

        /// <summary>
        /// The dictionary sections hold raw key/value pairs from the JSON, and this class does not
        /// check their contents.
        /// </summary>
        [JsonProperty("inverter")]
        public Dictionary<string, object> InverterSettings { get; }

        [JsonProperty("relaySettings")]
        public SmartRelaySettingsV2Desired? SmartRelaySettings { get; }

        [JsonProperty("inverterControl")]
        public Dictionary<string, object> InverterControlSettings { get; }

        [JsonProperty("site")]
        public Dictionary<string, object> SiteSettings { get; }

        [JsonProperty("batteryManager")]
        public Dictionary<string, object> BatteryManagerSettings { get; }

        [JsonProperty("battery1Manager")]
        public Dictionary<string, object> Battery1ManagerSettings { get; }

        [JsonProperty("battery2Manager")]
        public Dictionary<string, object> Battery2ManagerSettings { get; }

        /// <summary>
        /// Constraints is the only dictionary marked nullable, yet the shorter constructors leave
        /// every section null, so readers must handle null for all of them.
        /// </summary>
        [JsonProperty("constraints")]
        public Dictionary<string, object>? Constraints { get; }

        /// <summary>
        /// Stores each argument as given, without copying, so a caller that later changes a
        /// dictionary it passed in also changes this object's section.
        /// </summary>
        [JsonConstructor]
        public SettingsV2DesiredBase(
            EmsSettingsV2Desired emsSettings,
            Dictionary<string, object> inverterSettings,
            SmartRelaySettingsV2Desired? smartRelaySettings,
            Dictionary<string, object> inverterControlSettings,
            Dictionary<string, object> siteSettings,
            Dictionary<string, object> batteryManagerSettings,
            Dictionary<string, object> battery1ManagerSettings,
            Dictionary<string, object> battery2ManagerSettings,
            Dictionary<string, object> constraints) 
        {
            EmsSettings = emsSettings;
            InverterSettings = inverterSettings;
            SmartRelaySettings = smartRelaySettings;
            InverterControlSettings = inverterControlSettings;
            SiteSettings = siteSettings;
            BatteryManagerSettings = batteryManagerSettings;
            Battery1ManagerSettings = battery1ManagerSettings;
            Battery2ManagerSettings = battery2ManagerSettings;
            Constraints = constraints;
        }

        /// <summary>
        /// Builds an instance whose only non-null section is the relay section.
        /// </summary>
        public SettingsV2DesiredBase(SmartRelaySettingsV2Desired smartRelaySettings) : this(null, null, smartRelaySettings, null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Leaves all nine sections null, including EmsSettings.
        /// </summary>
        public SettingsV2DesiredBase() : this(null, null, null, null, null, null, null, null, null)
        {
        }

        #region Equatable

        /// <summary>
        /// On a base instance, the as cast also accepts a SettingsV2Desired, and then only the nine
        /// base sections are compared.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as SettingsV2DesiredBase);

        public bool Equals(SettingsV2DesiredBase other)
        {
            // Dictionary sections go through EqualityComparer.Default, which for Dictionary falls
            // back to reference equality. Two different dictionary objects with the same entries
            // compare unequal, while two nulls compare equal.
            return other != null &&
                   EqualityComparer<EmsSettingsV2Desired>.Default.Equals(EmsSettings, other.EmsSettings) &&
                   EqualityComparer<Dictionary<string, object>>.Default.Equals(InverterSettings, other.InverterSettings) &&
                   EqualityComparer<SmartRelaySettingsV2Desired?>.Default.Equals(SmartRelaySettings, other.SmartRelaySettings) &&
                   EqualityComparer<Dictionary<string, object>>.Default.Equals(InverterControlSettings, other.InverterControlSettings) &&
                   EqualityComparer<Dictionary<string, object>>.Default.Equals(SiteSettings, other.SiteSettings) &&
                   EqualityComparer<Dictionary<string, object>>.Default.Equals(BatteryManagerSettings, other.BatteryManagerSettings) &&
                   EqualityComparer<Dictionary<string, object>>.Default.Equals(Battery1ManagerSettings, other.Battery1ManagerSettings) &&
                   EqualityComparer<Dictionary<string, object>>.Default.Equals(Battery2ManagerSettings, other.Battery2ManagerSettings) &&
                   EqualityComparer<Dictionary<string, object>>.Default.Equals(Constraints, other.Constraints);
        }

        public override int GetHashCode()
        {
            // Combines the nine sections in the order Equals checks them. For example, with every
            // section null each step adds 0, so the result depends only on the seed and the
            // multiplier, and every all-null instance gets the same hash.
            var hashCode = 2123096789;
            hashCode = hashCode * -1521134295 + EqualityComparer<EmsSettingsV2Desired>.Default.GetHashCode(EmsSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>>.Default.GetHashCode(InverterSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<SmartRelaySettingsV2Desired?>.Default.GetHashCode(SmartRelaySettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>>.Default.GetHashCode(InverterControlSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>>.Default.GetHashCode(SiteSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>>.Default.GetHashCode(BatteryManagerSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>>.Default.GetHashCode(Battery1ManagerSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>>.Default.GetHashCode(Battery2ManagerSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>>.Default.GetHashCode(Constraints);
            return hashCode;
        }
        #endregion
    }
}
