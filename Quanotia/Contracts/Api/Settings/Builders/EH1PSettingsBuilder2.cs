/*
 * Turns operating-envelope constraints into JSON schedule objects for device desired settings, and
 * finds which schedules already in a desired-settings JSON document are operating-envelope
 * schedules. GetFromConstraintToSchedule hands out FromConstraintToSchedule as a delegate. That
 * method builds a constraints map and a battery-manager map from the DTO's nullable limits, then
 * writes them into a JObject with a priority and a time window.
 * GetExistingOperatingEnvelopeScheduleIds deserializes the desired JSON and tests each schedule
 * with IsOperatingEnvelopeTypeSchedule, which looks for the same setting keys that
 * FromConstraintToSchedule writes. No state is kept between calls.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public class EH1PSettingsBuilder2 : ICommonSettingsBuilder2
    {
        public List<string> GetExistingOperatingEnvelopeScheduleIds(string desired)
        {
            // A null or empty input gives a null settings object, so the null-conditional chain
            // below yields null and an empty list is returned.
            var desiredSettings = string.IsNullOrEmpty(desired) ? null : JsonConvert.DeserializeObject<RossDesiredSettings>(desired, Utils.Serialization.QuanotiaFormattedJsonSettings);
            var schedules = desiredSettings?.SettingsV2?.ScheduleSettings?.Schedules;
            if (schedules == null)
            {
                return new List<string>();
            }

            // Schedules missing either StartAtUtc or EndAtUtc are dropped here, even if they hold
            // envelope keys. The dictionary key is what is returned as the schedule id.
            var opEnvelopeSchedules = schedules
                .Where(kvp => kvp.Value != null)
                .Where(kvp => kvp.Value.StartAtUtc.HasValue && kvp.Value.EndAtUtc.HasValue)
                .Where(kvp => IsOperatingEnvelopeTypeSchedule(kvp.Value))
                .ToList();

            return opEnvelopeSchedules.Select(s => s.Key).ToList();
        }

        public Func<ConstraintInfoDto, bool, JObject> GetFromConstraintToSchedule()
        {
            return FromConstraintToSchedule;
        }

        private static JObject FromConstraintToSchedule(ConstraintInfoDto c, bool isOverwriting)
        {
            // Priority is 21 when either network-level limit is present and 20 otherwise. For
            // example, a constraint with only MaxExportPowerW set gets 20.
            int priority = c.MaxNetworkExportPowerW == null && c.MaxNetworkGenerationPowerVA == null ? 20 : 21;

            Dictionary<string, object> constraints = new Dictionary<string, object>();
            // With isOverwriting, every key is written, and limits that are not set are stored as
            // null. Without it, only the limits that are set appear.
            if (c.MaxExportPowerW != null || c.MaxNetworkExportPowerW != null || isOverwriting)
            {
                // The limit type is "SoftLimit" when either export limit is given, else null. For
                // example, if only MaxNetworkExportPowerW is set, the type is SoftLimit,
                // ExportLimitSoftMax holds the value, and ExportLimitSoft is left out.
                constraints[EH1PSettingPaths.ExportLimitType.Key] = c.MaxExportPowerW != null || c.MaxNetworkExportPowerW != null ? "SoftLimit" : null;
            }
            if (c.MaxExportPowerW != null || isOverwriting)
            {
                constraints.Add(EH1PSettingPaths.ExportLimitSoft.Key, c.MaxExportPowerW);
            }
            if (c.MaxNetworkExportPowerW != null || isOverwriting)
            {
                constraints.Add(EH1PSettingPaths.ExportLimitSoftMax.Key, c.MaxNetworkExportPowerW);
            }
            if (c.MaxGenerationPowerVA != null || c.MaxNetworkGenerationPowerVA != null || isOverwriting)
            {
                constraints[EH1PSettingPaths.GenLimitType.Key] = c.MaxGenerationPowerVA != null || c.MaxNetworkGenerationPowerVA != null ? "SoftLimit" : null;
            }
            if (c.MaxGenerationPowerVA != null || isOverwriting)
            {
                constraints.Add(EH1PSettingPaths.GenLimitSoft.Key, c.MaxGenerationPowerVA);
            }
            if (c.MaxNetworkGenerationPowerVA != null || isOverwriting)
            {
                constraints.Add(EH1PSettingPaths.GenLimitSoftMax.Key, c.MaxNetworkGenerationPowerVA);
            }

            // The map is created lazily and stays null when no battery key applies, so
            // AddValueIfSomethingInIt skips it.
            Dictionary<string, object> batteryManagerSettings = null;
            if (c.MaxChargePowerW != null || isOverwriting)
            {
                batteryManagerSettings ??= new Dictionary<string, object>();
                batteryManagerSettings.Add(EH1PSettingPaths.BatteryMaxChargePower.Key, c.MaxChargePowerW);
            }
            if (c.MaxDischargePowerW != null || isOverwriting)
            {
                batteryManagerSettings ??= new Dictionary<string, object>();
                batteryManagerSettings.Add(EH1PSettingPaths.BatteryMaxDischargePower.Key, c.MaxDischargePowerW);
            }

            var j = new JObject();
            SettingsBuilderHelper.AddValue(j, "priority", priority);
            SettingsBuilderHelper.AddValue(j, "startAtUtc", c.StartAtUtc);
            SettingsBuilderHelper.AddValue(j, "endAtUtc", c.EndAtUtc);
            // When nothing is set and isOverwriting is false, both maps are empty or null. The
            // result then holds only priority, startAtUtc and endAtUtc.
            AddValueIfSomethingInIt(j, "settings.batteryManager", batteryManagerSettings);
            AddValueIfSomethingInIt(j, "settings.constraints", constraints);
            return j;
        }

        private static bool IsOperatingEnvelopeTypeSchedule(ScheduleV2Dto s)
        {
            // The key lists below mirror the keys FromConstraintToSchedule can write. The method
            // returns true on the first key found in either section.
            var constraints = s.DesiredScheduledSettings?.Constraints;
            if (constraints != null)
            {
                foreach (var c in new string[]
                {
                    EH1PSettingPaths.ExportLimitType.Key,
                    EH1PSettingPaths.ExportLimitSoft.Key,
                    EH1PSettingPaths.ExportLimitSoftMax.Key,

                    EH1PSettingPaths.GenLimitType.Key,
                    EH1PSettingPaths.GenLimitSoft.Key,
                    EH1PSettingPaths.GenLimitSoftMax.Key

                })
                {
                    if (constraints.ContainsKey(c))
                    {
                        return true;
                    }
                }
            }
            var batteryManangerSettings = s.DesiredScheduledSettings?.BatteryManagerSettings;
            if (batteryManangerSettings != null)
            {
                foreach (var c in new string[]
                {
                    EH1PSettingPaths.BatteryMaxChargePower.Key,
                    EH1PSettingPaths.BatteryMaxDischargePower.Key
                })
                {
                    if (batteryManangerSettings.ContainsKey(c))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        internal static void AddValueIfSomethingInIt<T>(JObject j, string path, IEnumerable<T> o)
        {
            // A null or empty collection adds nothing, so the path is left out of the JObject
            // entirely.
            if (o != null && o.Any())
            {
                SettingsBuilderHelper.AddValue(j, path, JToken.FromObject(o));
            }
        }
    }
}
