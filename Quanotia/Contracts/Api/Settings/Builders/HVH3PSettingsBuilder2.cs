/*
 * Turns operating-envelope constraints into device schedule JSON and picks out which stored
 * schedules are operating-envelope schedules. GetExistingOperatingEnvelopeScheduleIds parses the
 * desired settings JSON and returns the keys of schedules that have both start and end times and
 * whose constraint or battery-manager sections hold one of the known export, generation or battery
 * keys. GetFromConstraintToSchedule hands out FromConstraintToSchedule, which writes those same
 * keys, so the key lists in the builder and in IsOperatingEnvelopeTypeSchedule must change
 * together.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using static Quanotia.Utils.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public class HVH3PSettingsBuilder2 : ICommonSettingsBuilder2
    {

        public List<string> GetExistingOperatingEnvelopeScheduleIds(string desired)
        {
            // A null or empty string gives a null object here, which ends in an empty list instead
            // of a parse error.
            var existingDesired = string.IsNullOrEmpty(desired) ? null : JsonConvert.DeserializeObject<RossDesiredSettings>(desired, QuanotiaFormattedJsonSettings);

            // A missing level anywhere along this chain also yields an empty list.
            var schedules = existingDesired?.SettingsV2?.ScheduleSettings?.Schedules;
            if (schedules == null)
            {
                return new List<string>();
            }

            // A schedule with matching keys but no start or no end time is left out.
            var operatingEnvelopSchedule = schedules
                .Where(kvp => kvp.Value != null)
                .Where(kvp => kvp.Value.StartAtUtc.HasValue && kvp.Value.EndAtUtc.HasValue)
                .Where(kvp => IsOperatingEnvelopeTypeSchedule(kvp.Value))
                .ToList();

            return operatingEnvelopSchedule.Select(s => s.Key).ToList();
        }


        public Func<ConstraintInfoDto, bool, JObject> GetFromConstraintToSchedule()
        {
            return FromConstraintToSchedule;
        }

        private static JObject FromConstraintToSchedule(ConstraintInfoDto c, bool isOverwriting)
        {
            // Priority is 21 when either network limit is present, else 20; for example, only
            // MaxExportPowerW = 5000 gives 20, while also setting MaxNetworkExportPowerW gives 21.
            var priority = c.MaxNetworkExportPowerW == null && c.MaxNetworkGenerationPowerVA == null ? 20 : 21;

            var constraints = new Dictionary<string, object>();
            // When overwriting with no export values, the type key is still written, but as null,
            // so the stored limit type is replaced rather than kept.
            if (c.MaxExportPowerW != null || c.MaxNetworkExportPowerW != null || isOverwriting)
            {
                var isSchedule = c.MaxExportPowerW != null || c.MaxNetworkExportPowerW != null;
                constraints[HVH3PSettingPaths.ExportLimitType.Key] = isSchedule ? "SoftLimit" : null;
            }

            // When overwriting, Add stores the value even if it is null, giving an explicit null
            // entry for each unset limit.
            if (c.MaxExportPowerW != null || isOverwriting)
            {
                constraints.Add(HVH3PSettingPaths.ExportLimitSoft.Key, c.MaxExportPowerW);
            }

            if (c.MaxNetworkExportPowerW != null || isOverwriting)
            {
                constraints.Add(HVH3PSettingPaths.ExportLimitSoftMax.Key, c.MaxNetworkExportPowerW);
            }

            if (c.MaxGenerationPowerVA != null || c.MaxNetworkGenerationPowerVA != null || isOverwriting)
            {
                var isSchedule = c.MaxGenerationPowerVA != null || c.MaxNetworkGenerationPowerVA != null;
                constraints[HVH3PSettingPaths.GenLimitType.Key] = isSchedule ? "SoftLimit" : null;
            }

            if (c.MaxGenerationPowerVA != null || isOverwriting)
            {
                constraints.Add(HVH3PSettingPaths.GenLimitSoft.Key, c.MaxGenerationPowerVA);
            }

            if (c.MaxNetworkGenerationPowerVA != null || isOverwriting)
            {
                constraints.Add(HVH3PSettingPaths.GenLimitSoftMax.Key, c.MaxNetworkGenerationPowerVA);
            }

            // Stays null unless a battery value is set or the call is overwriting, so asg then
            // omits the battery-manager section.
            Dictionary<string, object> batteryManager = null;

            if (c.MaxChargePowerW != null || isOverwriting)
            {
                batteryManager ??= new Dictionary<string, object>();
                batteryManager.Add(HVH3PSettingPaths.BatteryMaxChargePower.Key, c.MaxChargePowerW);
            }


            if (c.MaxDischargePowerW != null || isOverwriting)
            {
                batteryManager ??= new Dictionary<string, object>();
                batteryManager.Add(HVH3PSettingPaths.BatteryMaxDischargePower.Key, c.MaxDischargePowerW);
            }

            var schedule = new JObject();
            SettingsBuilderHelper.AddValue(schedule, "priority", priority);
            SettingsBuilderHelper.AddValue(schedule, "startAtUtc", c.StartAtUtc);
            SettingsBuilderHelper.AddValue(schedule, "endAtUtc", c.EndAtUtc);
            // asg adds only non-null, non-empty sections; the constraints dictionary always exists
            // but is skipped when empty, so a call with nothing set and no overwrite yields only
            // priority and times.
            asg(schedule, "settings.batteryManager", batteryManager);
            asg(schedule, "settings.constraints", constraints);


            return schedule;
        }

        /// <summary>
        /// A schedule counts if either section merely contains a known key, whatever its value, so
        /// entries holding null written by an overwrite still match.
        /// </summary>
        private static bool IsOperatingEnvelopeTypeSchedule(ScheduleV2Dto s)
        {
            var constraints = s.DesiredScheduledSettings?.Constraints;
            if (constraints != null)
            {
                // Check if any of the constraint keys match known keys
                var constraintKeys = new[]
                {
                    HVH3PSettingPaths.ExportLimitType.Key,
                    HVH3PSettingPaths.ExportLimitSoft.Key,
                    HVH3PSettingPaths.ExportLimitSoftMax.Key,
                    HVH3PSettingPaths.GenLimitType.Key,
                    HVH3PSettingPaths.GenLimitSoft.Key,
                    HVH3PSettingPaths.GenLimitSoftMax.Key
                };

                foreach (var key in constraintKeys)
                {
                    if (constraints.ContainsKey(key))
                    {
                        return true;
                    }
                }
            }

            // Check if any of the batteryManager settings match
            var battery = s.DesiredScheduledSettings?.BatteryManagerSettings;
            if (battery != null)
            {
                var batteryKeys = new[]
                {
                    HVH3PSettingPaths.BatteryMaxChargePower.Key,
                    HVH3PSettingPaths.BatteryMaxDischargePower.Key
                };

                foreach (var key in batteryKeys)
                {
                    if (battery.ContainsKey(key))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each dictionary is passed as a sequence of key/value pairs; JToken.FromObject turns it
        /// into a JSON object placed at the dotted path.
        /// </summary>
        internal static void asg<T>(JObject j, string path, IEnumerable<T> o)
        {
            if (o != null && o.Any())
            {
                SettingsBuilderHelper.AddValue(j, path, JToken.FromObject(o));
            }
        }

    }
}
