/*
 * Turns an operating-envelope constraint into a JSON schedule object for ESG device settings, and
 * finds which schedules in a desired-settings JSON string already carry such constraints.
 * FromConstraintToSchedule collects export, generation and battery limits into dictionaries, then
 * writes priority, time window and those dictionaries into a JObject through
 * SettingsBuilderHelper.AddValue. With isOverwriting set, every key is written even when its value
 * is null, so limits that are absent clear earlier values. GetExistingOperatingEnvelopeScheduleIds
 * deserializes the desired settings and keeps the ids of windowed schedules that contain at least
 * one of those same keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using static Quanotia.Utils.Serialization;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public class ESGSettingsBuilder2 : ICommonSettingsBuilder2
    {
        public List<string> GetExistingOperatingEnvelopeScheduleIds(string desired)
        {
            // Null or empty input leaves settings null, so the method returns an empty list
            // instead of failing in deserialization.
            var settings = string.IsNullOrEmpty(desired) ? null : JsonConvert.DeserializeObject<RossDesiredSettings>(desired, QuanotiaFormattedJsonSettings);
            var schedules = settings?.SettingsV2?.ScheduleSettings?.Schedules;
            if (schedules == null)
            {
                return new List<string>();
            }
            // Only schedules with both a start and an end time count, so an open-ended schedule
            // holding envelope keys is still left out.
            var opEnvelopeSchedules =  schedules.Where(kvp => kvp.Value != null)
                                                .Where(kvp => kvp.Value.StartAtUtc.HasValue && kvp.Value.EndAtUtc.HasValue)
                                                .Where(kvp => IsOperatingEnvelopeTypeSchedule(kvp.Value)).ToList();
            return opEnvelopeSchedules.Select(s => s.Key).ToList();
        }
        
        public Func<ConstraintInfoDto, bool, JObject> GetFromConstraintToSchedule() => FromConstraintToSchedule;

        private static JObject FromConstraintToSchedule(ConstraintInfoDto c, bool isOverwriting)
        {
            // Priority is 20 when neither network-level limit is set and 21 when either is, e.g.
            // MaxNetworkExportPowerW = 5000 with everything else null gives 21.
            var priority = c.MaxNetworkExportPowerW == null && c.MaxNetworkGenerationPowerVA == null
                ? 20
                : 21;

            var constraints = new Dictionary<string, object>();
            var hasExportSoft = c.MaxExportPowerW != null || c.MaxNetworkExportPowerW != null;
            if (hasExportSoft || isOverwriting)
            {
                // When overwriting with no export limit at all, the type key is still written but
                // with null, so the previous limit type is cleared along with the soft and max
                // values below.
                constraints[ESGSettingPaths.ExportLimitType.Key] = hasExportSoft ? "SoftLimit" : null;
            }
            if (c.MaxExportPowerW != null || isOverwriting)
            {
                // A null value is kept as an entry when overwriting, so the key is emitted with a
                // null value rather than left out.
                constraints.Add(ESGSettingPaths.ExportLimitSoft.Key, c.MaxExportPowerW);
            }
            if (c.MaxNetworkExportPowerW != null || isOverwriting)
            {
                constraints.Add(ESGSettingPaths.ExportLimitSoftMax.Key, c.MaxNetworkExportPowerW);
            }

            var hasGenSoft = c.MaxGenerationPowerVA != null || c.MaxNetworkGenerationPowerVA != null;
            if (hasGenSoft || isOverwriting)
            {
                constraints[ESGSettingPaths.GenLimitType.Key] = hasGenSoft ? "SoftLimit" : null;
            }
            if (c.MaxGenerationPowerVA != null || isOverwriting)
            {
                constraints.Add(ESGSettingPaths.GenLimitSoft.Key, c.MaxGenerationPowerVA);
            }
            if (c.MaxNetworkGenerationPowerVA != null || isOverwriting)
            {
                constraints.Add(ESGSettingPaths.GenLimitSoftMax.Key, c.MaxNetworkGenerationPowerVA);
            }
            
            // The battery dictionary stays null unless a battery limit is given or the call is
            // overwriting, so AddValueIfAny then drops the whole batteryManager section.
            Dictionary<string, object> batteryManagerSettings = null;
            if (c.MaxChargePowerW != null || isOverwriting)
            {
                batteryManagerSettings ??= new Dictionary<string, object>();
                batteryManagerSettings.Add(ESGSettingPaths.BatteryMaxChargePower.Key, c.MaxChargePowerW);
            }
            if (c.MaxDischargePowerW != null || isOverwriting)
            {
                batteryManagerSettings ??= new Dictionary<string, object>();
                batteryManagerSettings.Add(ESGSettingPaths.BatteryMaxDischargePower.Key, c.MaxDischargePowerW);
            }

            var j = new JObject();
            SettingsBuilderHelper.AddValue(j, "priority", priority);
            SettingsBuilderHelper.AddValue(j, "startAtUtc", c.StartAtUtc);
            SettingsBuilderHelper.AddValue(j, "endAtUtc", c.EndAtUtc);
            // Null or empty dictionaries are skipped, so a non-overwriting constraint with no
            // limits yields only priority and the time window.
            AddValueIfAny(j, "settings.batteryManager", batteryManagerSettings);
            AddValueIfAny(j, "settings.constraints", constraints);
            return j;
        }

        /// <summary>
        /// The keys checked here must match the keys FromConstraintToSchedule writes; a key added
        /// there but not here would hide such schedules from
        /// GetExistingOperatingEnvelopeScheduleIds.
        /// </summary>
        private static bool IsOperatingEnvelopeTypeSchedule(ScheduleV2Dto s)
        {
            var constraints = s.DesiredScheduledSettings?.Constraints;
            if (constraints != null)
            {
                var keys = new[]
                {
                    ESGSettingPaths.ExportLimitType.Key,
                    ESGSettingPaths.ExportLimitSoft.Key,
                    ESGSettingPaths.ExportLimitSoftMax.Key,
                    ESGSettingPaths.GenLimitType.Key,
                    ESGSettingPaths.GenLimitSoft.Key,
                    ESGSettingPaths.GenLimitSoftMax.Key,
                };
                if (keys.Any(key => constraints.ContainsKey(key)))
                {
                    return true;
                }
            }
            
            var batterySettings = s.DesiredScheduledSettings?.BatteryManagerSettings;
            if (batterySettings != null)
            {
                var keys = new[]
                {
                    ESGSettingPaths.BatteryMaxChargePower.Key,
                    ESGSettingPaths.BatteryMaxDischargePower.Key,
                };
                if (keys.Any(key => batterySettings.ContainsKey(key)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The dictionaries arrive as sequences of key-value pairs only for the emptiness check;
        /// JToken.FromObject is given the original object, so a dictionary becomes a JSON object.
        /// </summary>
        internal static void AddValueIfAny<T>(JObject j, string path, IEnumerable<T> values)
        {
            if (values != null && values.Any())
            {
                SettingsBuilderHelper.AddValue(j, path, JToken.FromObject(values));
            }
        }
    }
}
