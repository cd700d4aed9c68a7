/*
 * Turns a time-bounded constraint into a JSON schedule entry, and finds which stored desired
 * schedules already carry operating-envelope limits. GetExistingOperatingEnvelopeScheduleIds reads
 * the desired settings JSON and keeps schedules that have both start and end times and hold any
 * export, generation or battery power key. It returns the keys of those schedules.
 * GetFromConstraintToSchedule hands out FromConstraintToSchedule, which writes priority, the time
 * window, and nested settings.constraints and settings.batteryManager objects. When isOverwriting
 * is true, every key is written, even those whose value is null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using static Quanotia.Utils.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using static Quanotia.Contracts.Api.Settings.Paths.EH1PSettingPaths;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    /// <summary>
    /// Settings builder for ES Gen2
    /// Builds scheduled settings into a JObject
    /// </summary>
    public class ESGen2SettingsBuilder2 : ICommonSettingsBuilder2
    {
        public List<string> GetExistingOperatingEnvelopeScheduleIds(string desired)
        {
            // Null or empty input leaves the settings null, so the null-conditional chain below
            // ends in an empty list rather than an exception.
            var currentDesiredSettings = string.IsNullOrEmpty(desired) ? null :
                JsonConvert.DeserializeObject<RossDesiredSettings>(desired, QuanotiaFormattedJsonSettings);

            // we check if any scheduled settings fall into export or generation limit options
            var existingImportExportLimitSchedules = currentDesiredSettings?.SettingsV2?.ScheduleSettings?.Schedules;
            if (existingImportExportLimitSchedules == null)
            {
                return new List<string>();
            }

            // Entries with a null value, or without both StartAtUtc and EndAtUtc, are dropped
            // before the key check, so open-ended schedules are never reported.
            var matchingExistingOEEnvelopeSchedules = existingImportExportLimitSchedules
                .Where(kvp => kvp.Value != null)
                .Where(kvp => kvp.Value.StartAtUtc.HasValue && kvp.Value.EndAtUtc.HasValue)
                .Where(kvp => IsOperatingEnvelopeTypeSchedule(kvp.Value))
                .ToList();

            return matchingExistingOEEnvelopeSchedules.Select(s => s.Key).ToList();
        }

        /// <summary>
        /// The returned delegate points at a static method, so it captures no state and can be
        /// reused across calls.
        /// </summary>
        public Func<ConstraintInfoDto, bool, JObject> GetFromConstraintToSchedule()
        {
            return FromConstraintToSchedule;
        }

        /// <summary>
        /// Priority is 21 if either network limit is set, otherwise 20; for example, only
        /// MaxExportPowerW = 5000 gives 20, while adding MaxNetworkExportPowerW gives 21.
        /// </summary>
        private static JObject FromConstraintToSchedule(ConstraintInfoDto c, bool isOverwriting)
        {
            // network limits take a higher priority than customer limits
            int priority = c.MaxNetworkExportPowerW != null || c.MaxNetworkGenerationPowerVA != null ?
                21 :
                20;

            // Each key is written at most once per call, so the later Add calls cannot hit a
            // duplicate key.
            var constraintsDictionary = new Dictionary<string, object>();

            // constraints - export
            if (c.MaxExportPowerW.HasValue || c.MaxNetworkExportPowerW.HasValue || isOverwriting)
            {
                // The type is "SoftLimit" when either export value is present; when only
                // isOverwriting is true it is stored as null, so all three export keys go out as
                // null.
                constraintsDictionary[ExportLimitType.Key] = c.MaxExportPowerW.HasValue || c.MaxNetworkExportPowerW.HasValue ?
                    "SoftLimit" : null;
            }

            // The customer limit and the network limit are written independently, so one can be
            // set without the other.
            if (c.MaxExportPowerW.HasValue || isOverwriting)
            {
                constraintsDictionary.Add(ExportLimitSoft.Key, c.MaxExportPowerW);
            }
            if (c.MaxNetworkExportPowerW.HasValue || isOverwriting)
            {
                constraintsDictionary.Add(ExportLimitSoftMax.Key, c.MaxNetworkExportPowerW);
            }

            // constraints - generation
            if (c.MaxGenerationPowerVA.HasValue || c.MaxNetworkGenerationPowerVA.HasValue || isOverwriting)
            {
                // Same rule as for export: with no generation values and isOverwriting false, none
                // of the three generation keys appear.
                constraintsDictionary[GenLimitType.Key] = c.MaxGenerationPowerVA.HasValue || c.MaxNetworkGenerationPowerVA.HasValue ?
                    "SoftLimit" : null;
            }
            if (c.MaxGenerationPowerVA.HasValue || isOverwriting)
            {
                constraintsDictionary.Add(GenLimitSoft.Key, c.MaxGenerationPowerVA);
            }
            if (c.MaxNetworkGenerationPowerVA.HasValue || isOverwriting)
            {
                constraintsDictionary.Add(GenLimitSoftMax.Key, c.MaxNetworkGenerationPowerVA);
            }

            // max charge and discharge: battery manager settings
            Dictionary<string, object> batteryManagerDict = null;

            if (c.MaxChargePowerW.HasValue || isOverwriting)
            {
                // Created lazily, so the dictionary stays null when neither battery value is set
                // and isOverwriting is false, and the batteryManager section is then left out.
                batteryManagerDict ??= new Dictionary<string, object>();

                batteryManagerDict.Add(BatteryMaxChargePower.Key, c.MaxChargePowerW);
            }

            if (c.MaxDischargePowerW.HasValue || isOverwriting)
            {
                batteryManagerDict ??= new Dictionary<string, object>();

                batteryManagerDict.Add(BatteryMaxDischargePower.Key, c.MaxDischargePowerW);
            }

            // build json
            var json = new JObject();

            // root level fields
            SettingsBuilderHelper.AddValue(json, "priority", priority);
            SettingsBuilderHelper.AddValue(json, "startAtUtc", c.StartAtUtc);
            SettingsBuilderHelper.AddValue(json, "endAtUtc", c.EndAtUtc);

            // settings.batteryManager
            AddCollectionWithFlatteningConstraints(json, "settings.batteryManager", batteryManagerDict);

            // settings.constraints
            AddCollectionWithFlatteningConstraints(json, "settings.constraints", constraintsDictionary);

            return json;
        }

        /// <summary>
        /// Returns true on the first matching key, checking constraints before battery manager
        /// settings; a schedule with neither section is not an operating envelope.
        /// </summary>
        private static bool IsOperatingEnvelopeTypeSchedule(ScheduleV2Dto s)
        {
            // operating envelope is set when we see any of these below in the schedule
            var constraints = s.DesiredScheduledSettings?.Constraints;
            if (constraints != null)
            {
                var belongsToOperatingEnvelopeLimitConstraints = new[]
                {
                    // export limits
                    ExportLimitType.Key,
                    ExportLimitSoft.Key,
                    ExportLimitSoftMax.Key,

                    // generation limits
                    GenLimitType.Key,
                    GenLimitSoft.Key,
                    GenLimitSoftMax.Key
                };

                foreach (var field in belongsToOperatingEnvelopeLimitConstraints)
                {
                    if (constraints.ContainsKey(field))
                    {
                        return true;
                    }
                }
            }

            var batteryManagerSettings = s.DesiredScheduledSettings?.BatteryManagerSettings;
            if (batteryManagerSettings != null)
            {
                var belongsToOperatingEnvelopeOtherConstraints = new[]
                {
                    BatteryMaxChargePower.Key,
                    BatteryMaxDischargePower.Key

                };
                foreach (var field in belongsToOperatingEnvelopeOtherConstraints)
                {
                    if (batteryManagerSettings.ContainsKey(field))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A null or empty collection adds nothing, so a constraint with no values and
        /// isOverwriting false yields only priority and the time window. Otherwise the dictionary
        /// is serialized into a JSON object whose null entries become JSON nulls.
        /// </summary>
        internal static void AddCollectionWithFlatteningConstraints<T>(JObject json, string path, IEnumerable<T> values)
        {
            // only add the collection when it has any items
            if (values != null && values.Any())
            {
                SettingsBuilderHelper.AddValue(json, path, JToken.FromObject(values));
            }
        }
    }
}
