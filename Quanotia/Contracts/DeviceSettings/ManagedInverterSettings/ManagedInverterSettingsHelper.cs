/*
 * Merges default inverter settings with custom settings and reads a setting's current value off a
 * telemetry band. BandNameParser splits a "band.Property" path into its two halves. MergeSettings
 * unions both inputs using IsEquivalent, keeps only the entries that no other entry has priority
 * over, and wraps each survivor as a ManagedInverterSetting. UpdateCurrentSettingValue reads the
 * named band property by reflection and stores it as CurrentValue, in a text form shaped like the
 * desired value so HasRequiredWork can compare them. Any failure is rethrown as
 * ManagedInverterSettingException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Quanotia.Bands;
using Quanotia.Utils;

namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    public static class BandNameParser
    {
        public static (string BandName, string PropertyName) ParseBandPath(string bandAndPropertyPath)
        {
            var splits = bandAndPropertyPath.Split('.');
            // Accepts only two dot-separated parts whose first part starts with "band" in any
            // case: "Band12.Mode" gives ("Band12", "Mode"), while "Mode" or "band.a.b" gives
            // (null, null). A null path throws.
            if (splits.Length != 2 || !splits[0].StartsWith("band", StringComparison.OrdinalIgnoreCase))
            {
                return (null, null);
            }

            return (BandName: splits[0], PropertyName: splits[1]);
        }
    }

    public static class ManagedInverterSettingsHelper
    {
        public static List<ManagedInverterSetting> MergeSettings(
            IEnumerable<ManagedInverterSettingDesired> inverterDefaults,
            IEnumerable<ManagedInverterSettingDesired> customSettings)
        {
            // Null inputs are treated as empty lists.
            inverterDefaults ??= new List<ManagedInverterSettingDesired>();
            customSettings ??= new List<ManagedInverterSettingDesired>();

            var comparer = new LambdaComparer<ManagedInverterSettingDesired>((x, y) => x.IsEquivalent(y));
            // Null entries are filtered out of the custom settings only, and defaults come first
            // in the union.
            var combinedSettings = inverterDefaults.Union(
                    customSettings.Where(s => s != null),
                    comparer);

            // The union is lazy and is enumerated again for each candidate, so the cost grows with
            // the square of the count. An entry drops out if any other entry has priority over it.
            return combinedSettings
                .Where(s => !combinedSettings.Any(os => os.HasPriorityOver(s)))
                .Select(s => new ManagedInverterSetting(s))
                .ToList();
        }

        public static List<string> FindDuplicateSettings(IEnumerable<ManagedInverterSettingDesired> inverterSettings)
        {
            // Names are grouped without regard to case, and the first spelling of each repeated
            // group is returned, so "Mode" and "MODE" give ["Mode"]; a null name throws.
            return inverterSettings
                .GroupBy(s => s.Name.ToUpperInvariant())
                .Where(s => s.Count() > 1)
                .Select(s => s.FirstOrDefault()?.Name)
                .ToList();
        }

        public static void UpdateCurrentSettingValue(this ManagedInverterSetting managedSetting,
            DataBackedBand latestBand)
        {
            try
            {
                if (latestBand == null)
                {
                    throw new Exception("Source band is null!");
                }

                // The band's class name must match the setting's band name exactly, including
                // case.
                if (latestBand.BandRecipe.BandClass.Name != managedSetting.GetBandName())
                {
                    throw new Exception("Source band type '" + latestBand.BandRecipe.BandClass.Name +
                                        "' does not match expected band name!");
                }

                // The property is looked up on the band's class by the name taken from the
                // setting, and a missing property gives null rather than an exception.
                var propInfo = latestBand.BandRecipe.BandClass.GetProperty(managedSetting.GetPropertyName());
                if (propInfo == null)
                {
                    throw new Exception("Source property not found in band provided!");
                }

                // The value is read by reflection from the band instance.
                var settingValue = propInfo.GetValue(latestBand);
                switch (managedSetting.ValueType)
                {
                    case InverterSettingValueType.Enum:
                        // Enums need special handling as they may come in as decimal or hex values
                        if (uint.TryParse(managedSetting.Value, out var _))
                        {
                            // The desired value is written as an unsigned decimal, so the current
                            // value is formatted as a decimal integer; an enum member with value 3
                            // gives "3".
                            managedSetting.CurrentValue = $"{Convert.ToInt32(settingValue, CultureInfo.InvariantCulture)}";
                        }
                        else if (managedSetting.Value.StartsWith("0x", StringComparison.OrdinalIgnoreCase) &&
                                 uint.TryParse(managedSetting.Value.Substring(2),
                                     NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var _))
                        {
                            // A hex desired value such as "0x1F" gets the current value in X
                            // format after a 0x prefix, and the digit count depends on the value's
                            // runtime type.
                            managedSetting.CurrentValue = $"0x{settingValue:X}";
                        }
                        else // Default to string compare
                        {
                            // Any other text falls back to the JSON-based string form.
                            managedSetting.CurrentValue = ConvertToString(settingValue);
                        }

                        break;
                    default:
                        // Only an enum type may have multiple representations as a single outcome. For all other
                        // types, we assume the frontend has selected a unique representation
                        // (if it can be done with ambiguity - the validation should believe so)
                        // The inverter may have its own treatment of lead zeroes, for example, that appears
                        // alike on first sight, e.g. setting a U16 integer to "00", but the inverter can
                        // represent that as "0".
                        managedSetting.CurrentValue = ConvertToString(settingValue);
                        // All non-enum types share the JSON-based string form.
                        break;
                }
            }
            catch (Exception e)
            {
                // Every failure, including the exceptions thrown above, is rewrapped with the
                // setting's name, and only the inner message is kept.
                throw new ManagedInverterSettingException($"[Managed Settings] " +
                                                          $"UpdateCurrentSettingValue Failed" +
                                                          $" for '{managedSetting.Name}': {e.Message}");
            }
        }

        public static void ReplaceExisting(
            this Dictionary<string, ManagedInverterSettingDesired> managedSettings, string key, ManagedInverterSettingDesired value)
        {
            // This ensures we're replacing, but not adding.
            if (!managedSettings.ContainsKey(key))
            {
                // The key must already exist, so a missing key throws instead of adding an entry.
                throw new KeyNotFoundException();
            }

            managedSettings[key] = value;
        }

        private static string ConvertToString(object sourceValue)
        {
            // Serializes with the shared settings that leave nulls out.
            var serialized = JsonConvert.SerializeObject(sourceValue, Serialization.SettingsIgnoreNullsBlueprint);

            // Removes surrounding quotes for plain strings that were serialized
            if (Regex.IsMatch(serialized, "^\".+\"$"))
            {
                // A JSON string such as "abc" with its quotes becomes abc, while any escape
                // sequences inside it stay escaped.
                return serialized.Substring(1, serialized.Length - 2);
            }

            // Numbers and booleans come back unquoted, so 12.5 gives 12.5 and true gives true,
            // which HasRequiredWork then compares.
            return serialized;
        }
    }
}
