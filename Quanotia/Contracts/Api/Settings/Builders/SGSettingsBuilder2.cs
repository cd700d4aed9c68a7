/*
 * Reads and builds soft-limit operating-envelope schedules for SG devices.
 * GetExistingOperatingEnvelopeScheduleIds parses a desired-settings JSON document and returns the
 * keys of schedules that have start and end times and touch export or generation limit settings.
 * FromConstraintToSchedule is handed out as a delegate and turns one ConstraintInfoDto into a
 * schedule JObject with a constraint id and enable and soft-limit values.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.Api.OperatingEnvelopes;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public class SGSettingsBuilder2 : ICommonSettingsBuilder2
    {
        public List<string> GetExistingOperatingEnvelopeScheduleIds(string desired)
        {
            // Null or empty input skips parsing. Together with the null-conditional chain below, a
            // missing level at any depth yields an empty list.
            var desiredSettings = string.IsNullOrEmpty(desired)
                ? null
                : JsonConvert.DeserializeObject<RossDesiredSettings>(desired, Serialization.QuanotiaFormattedJsonSettings);

            var existingSchedules = desiredSettings?.SettingsV2?.ScheduleSettings?.Schedules;

            if (existingSchedules == null)
            {
                return new List<string>();
            }

            // Schedules lacking either StartAtUtc or EndAtUtc are left out, even when they set
            // limit values.
            var generalOpEnvelopeSchedules = existingSchedules
                .Where(kvp => kvp.Value != null)
                .Where(kvp => kvp.Value.StartAtUtc.HasValue && kvp.Value.EndAtUtc.HasValue)
                .Where(kvp => IsOperatingEnvelopeTypeSchedule(kvp.Value))
                .ToList();

            return generalOpEnvelopeSchedules.Select(s => s.Key).ToList();

            // private
            static bool IsOperatingEnvelopeTypeSchedule(ScheduleV2Dto s)
            {
                var inverterSettings = s.DesiredScheduledSettings?.InverterSettings;

                if (inverterSettings == null)
                {
                    return false;
                }

                // A schedule qualifies if its inverter settings contain any one of the four limit
                // keys. For example, a schedule setting only GenLimitControlSoftLim qualifies.
                var supportedOperations = new SGSettingPaths();
                string[] scheduledSettingKeysInScope =
                {
                    supportedOperations.ExportLimitControlEnName,
                    supportedOperations.ExportLimitControlSoftLimName,
                    supportedOperations.GenLimitControlEnName,
                    supportedOperations.GenLimitControlSoftLimName
                };

                foreach (var key in scheduledSettingKeysInScope)
                {
                    if (inverterSettings.ContainsKey(key))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public Func<ConstraintInfoDto, bool, JObject> GetFromConstraintToSchedule() => FromConstraintToSchedule;

        private static JObject FromConstraintToSchedule(ConstraintInfoDto c, bool isOverwriting)
        {
            // Any network-level limit selects the combined id. The independent id is used only
            // when both network values are null.
            var modbusConstraintId = c.MaxNetworkExportPowerW != null || c.MaxNetworkGenerationPowerVA != null
                ? ModbusConstraintId.SGCombinedSoftLimits
                : ModbusConstraintId.SGIndependentSoftLimits;

            // Network values take precedence over plain ones. Example: MaxExportPowerW 5000 with
            // no network values gives the independent id, ExportLimitControlEn 1 and a soft limit
            // of 5000, while GenLimitControlEn and its soft limit stay null.
            var networkGenPower = c.MaxNetworkGenerationPowerVA ?? c.MaxGenerationPowerVA;
            var networkExportPower = c.MaxNetworkExportPowerW ?? c.MaxExportPowerW;

            var constraintSchedule = new
            {
                ConstraintId = (int)modbusConstraintId,
                startAtUtc = c.StartAtUtc,
                endAtUtc = c.EndAtUtc,
                DesiredScheduledSettings = new
                {
                    InverterSettings = new
                    {
                        ExportLimitControlEn = networkExportPower != null ? 1 : (int?)null,
                        ExportLimitControlSoftLim = networkExportPower,
                        GenLimitControlEn = networkGenPower != null ? 1 : (int?)null,
                        GenLimitControlSoftLim = networkGenPower
                    }
                }
            };

            // Newtonsoft's default settings serialize null members as JSON nulls, so the keys of
            // unused limits still appear in the object.
            return JObject.FromObject(constraintSchedule);
        }
    }
}
