/*
 * Turns a control-page request into a JSON patch for a device twin's desired settings. The patch
 * covers the inverter work mode, inverter schedules, and relay modes and schedules.
 * UpdateUserSchedules picks a path from the device's model info. UpdateV1 and UpdateSI_and_GEN3
 * each get a lazy sequence of actions from GetPendingUpdates, GetPendingUpdatesV2_GEN3 or
 * GetPendingUpdatesV2_SI, and run the actions in yield order. The actions write into one nested
 * dictionary patch and, where they accept one, into one map of changed schedules, so a later
 * action can overwrite keys an earlier one wrote. The public per-relay helpers for ROSS, GEN3 and
 * SI write the same kinds of entries for a single relay change into a patch supplied by the
 * caller.
 */
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.ViewModels;
using Quanotia.Public.Api.Relays;
using Quanotia.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.HardwareConfigurations;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    /// <summary>
    /// Holds only static members and no state. Callers pass in every patch dictionary and
    /// current-settings object, and the methods change only the dictionaries they are given.
    /// </summary>
    public class ScheduleBuilderHelper
    {
        /// <summary>
        /// There are no instance fields, so an instance carries nothing the static methods use.
        /// </summary>
        public ScheduleBuilderHelper() { }

        /// <summary>
        /// Returns the serialized patch and, through changed, a map from schedule id to its new
        /// schedule info, where a null value marks a schedule that was cleared. The call throws
        /// when dto, its identity card or its model info is null. The message then falls back to
        /// the "&lt;unknown inverter&gt;" text if no serial number can be read.
        /// </summary>
        public static string UpdateUserSchedules(DeviceSettingsDto dto, SchedulesForCtrlPageDto model, string ianaTimeZoneId, out Dictionary<string, ScheduleInfoDto> changed)
        {
            if (dto?.IdentityCard?.GetModelInfo() == null)
            {
                throw new Exception($@"Unable to establish inverter type for {dto?.IdentityCard?.SerialNumber ?? "<unknown inverter>"}");
            }
            
            // Settings-V2 models and the "ESGen2" hardware config take the V2 path. Every other
            // model uses the V1 patch layout, with top-level "inverter", "schedules" and "relays"
            // keys.
            if (dto.IdentityCard.GetModelInfo().IsSettingsV2 || dto.IdentityCard.HardwareConfig == "ESGen2")
            {
                return UpdateSI_and_GEN3(model, dto, ianaTimeZoneId, out changed);
            }
            else
            {
                return UpdateV1(model, dto, ianaTimeZoneId, out changed);
            }
        }

        /// <summary>
        /// Builds the V1 patch. GetZoneOrNull returns null for an id that is not in the TZDB
        /// source, and that value is passed on unchanged to every action.
        /// </summary>
        private static string UpdateV1(SchedulesForCtrlPageDto model, DeviceSettingsDto dto, string ianaTimeZoneId, out Dictionary<string, ScheduleInfoDto> changed)
        {
            var localTimeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(ianaTimeZoneId);
            // Only schedules with priority 2 count as user-level schedules. A missing priority
            // reads as 0 through GetValueOrDefault, so such schedules are never cleared here. The
            // keys are Guids and are converted to strings when written.
            var userLevelScheduleIds = dto.Desired?.ScheduleSettings?.Schedules?.Where(x => x.Value.Priority.GetValueOrDefault() == 2).Select(x => x.Key) ?? Enumerable.Empty<Guid>();
            // GetPendingUpdates is an iterator, so nothing in it runs, not even the
            // inverterOperation checks, until ToList enumerates it below.
            var pendingUpdates = GetPendingUpdates(model.InverterOperation, model.RelayOperation, userLevelScheduleIds, localTimeZone, dto.Desired?.SmartRelaySettings);

            var deviceSettingsPatch = new Dictionary<string, object>();
            var changedLocal = new Dictionary<string, ScheduleInfoDto>();
            // ToList runs the iterator to the end, and then each action mutates the same two
            // dictionaries in the order it was yielded. Because of that order, the schedule clears
            // come before the new schedules and the relay entries come last.
            pendingUpdates.ToList().ForEach(transform => transform.Invoke(deviceSettingsPatch, changedLocal));
            changed = changedLocal;
            // The patch is serialized with Serialization.SettingsIncludeNullsBlueprint. The null
            // entries written to clear schedules are part of the dictionary being serialized.
            var result = JsonConvert.SerializeObject(deviceSettingsPatch, Serialization.SettingsIncludeNullsBlueprint);

            return result;
        }

        /// <summary>
        /// Maps a single relay schedule request to the V1 schedule shape with priority 2 and type
        /// "Relay". When DaysOfWeekActive has a value, the result is recurring, with a start time
        /// of day, a duration and the day mask. Otherwise it is a one-off schedule with the
        /// request's UTC start and end passed through unchanged.
        /// </summary>
        private static ScheduleInfoDto MapRelayScheduleToSchedule(SetRelayScheduleDto schedule, int relayNumber)
        {
            if (schedule.DaysOfWeekActive.HasValue)
            {
                return new ScheduleInfoDto(
                    2,
                    null,
                    null,
                    schedule.StartRecurring,
                    schedule.DurationRecurring,
                    schedule.DaysOfWeekActive.Value,
                    "Relay",
                    relayNumber);
            }
            else
            {
                return new ScheduleInfoDto(
                    2,
                    schedule.StartUtc,
                    schedule.EndUtc,
                    null,
                    null,
                    null,
                    "Relay",
                    relayNumber);
            }
        }

        /// <summary>
        /// Returns null for any relay mode other than Schedule. The only caller in this class,
        /// GetPendingRelayUpdates, drops those nulls, so relays in On, Off or Auto add no schedule
        /// entries.
        /// </summary>
        private static ScheduleInfoDto MapRelayScheduleToSchedule(GenericScheduleItemViewModel schedule, RelayModes mode, int relayNumber, DateTimeZone localTimeZone)
        {
            if (mode != RelayModes.Schedule)
            {
                return null;
            }

            // DateTime.ToUniversalTime converts Local and Unspecified kinds from the machine's
            // local zone and leaves a Utc value as it is. Every later field is read from this
            // converted value.
            var startTime = schedule.StartTime.ToUniversalTime();
            // The duration comes from the unconverted values, so it is the plain gap between end
            // and start. Start 08:00 and end 09:30 give 1h30, and an end before the start gives a
            // negative span.
            var duration = schedule.EndTime.Subtract(schedule.StartTime);

            if (schedule.ScheduleDays != null)
            {
                // repeating schedules shouldn't have UTC start/end time, expect a LocalTime at the inverter's locality
                return new ScheduleInfoDto(
                    2,
                    null,
                    null,
                    startTime.TimeOfDay,
                    duration,
                    schedule.ScheduleDays,
                    "Relay",
                    relayNumber);
            }
            else
            {
                // The UTC fields are copied into a LocalDateTime, which drops sub-second parts.
                // That value is then treated as a wall-clock time in localTimeZone, so 08:00:00
                // UTC becomes 08:00:00 local.
                var localDateTime = new LocalDateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, startTime.Second);
                ZonedDateTime zonedDateTime;

                try
                {
                    // InZoneStrictly throws when the local time falls in a gap or an overlap of
                    // the zone's offsets. An example is 02:30 on a day when clocks jump from 02:00
                    // to 03:00. Such an exception is rethrown below as an
                    // InvalidOperationException with the original as inner exception.
                    zonedDateTime = localDateTime.InZoneStrictly(localTimeZone);
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException($@"Schedule start time coincides with a day light savings transition period.", e);
                }

                var instant = zonedDateTime.ToInstant();

                // The end is the resolved start instant plus the duration. A 1h30 window that
                // resolves to 06:00 UTC therefore ends at 07:30 UTC, whatever offset change lies
                // in between.
                return new ScheduleInfoDto(
                    2,
                    instant.ToDateTimeUtc(),
                    instant.ToDateTimeUtc().Add(duration),
                    null,
                    null,
                    null,
                    "Relay",
                    relayNumber);
            }
        }

        private static bool? MapOverride(RelayOperationViewModel x) => MapOverride(x.Mode, x.BaseState);

        /// <summary>
        /// Turns a relay mode into an override value that depends on the relay's base state. Auto
        /// and Schedule give null, meaning no override. On gives the inverse of baseState, or true
        /// when baseState is null. Off gives baseState itself, or false when it is null. For
        /// example, with baseState true, On yields false and Off yields true.
        /// </summary>
        private static bool? MapOverride(RelayModes mode, bool? baseState)
        {
            switch (mode)
            {
                case RelayModes.Auto:
                    return null;
                case RelayModes.On:
                    return baseState != null
                        ? !baseState
                        : true;
                case RelayModes.Off:
                    return baseState != null
                        ? baseState
                        : false;
                case RelayModes.Schedule:
                    return null;
                default:
                    // Any value outside the four named modes, such as a cast integer, throws
                    // rather than writing an override.
                    throw new InvalidOperationException($@"Invalid relay mode {mode}");
            }
        }

        /// <summary>
        /// Builds the V1 ScheduleInfoDto with priority 2 for an inverter schedule, with the mode
        /// text taken from Map. The V1 path writes its result into the patch. The GEN3 path uses it
        /// only to fill the changed map, so changed holds this shape for both layouts. PowerInWatts
        /// is cast to int for the last argument.
        /// </summary>
        public static ScheduleInfoDto MapToDeviceTwinScheduleInfo(InverterScheduleItemViewModel schedule, DateTimeZone dateTimeZone)
        {
            var startTime = schedule.StartTime.ToUniversalTime();
            var duration = schedule.EndTime.Subtract(schedule.StartTime);

            // With ScheduleDays set, the result carries only the time of day of the converted
            // start, the duration and the day set. Without it, the start is resolved in
            // dateTimeZone as in the relay mapping above.
            if (schedule.ScheduleDays != null)
            {
                // repeating schedules shouldn't have UTC start/end time, expect a LocalTime at the inverter's locality
                return new ScheduleInfoDto(
                    2,
                    null,
                    null,
                    startTime.TimeOfDay,
                    duration,
                    schedule.ScheduleDays,
                    Map(schedule.Mode),
                    (int)schedule.PowerInWatts);
            }
            else
            {
                var localDateTime = new LocalDateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, startTime.Second);
                ZonedDateTime zonedDateTime;

                try
                {
                    // Gaps and overlaps in dateTimeZone throw here, and the exception is wrapped
                    // below. The call also throws when dateTimeZone is null.
                    zonedDateTime = localDateTime.InZoneStrictly(dateTimeZone);

                }
                catch (Exception e)
                {
                    throw new InvalidOperationException($@"Schedule start time coincides with a day light savings transition period.", e);
                }

                var instant = zonedDateTime.ToInstant();

                return new ScheduleInfoDto(
                    2,
                    instant.ToDateTimeUtc(),
                    instant.ToDateTimeUtc().Add(duration),
                    null,
                    null, 
                    null,
                    Map(schedule.Mode),
                    (int)schedule.PowerInWatts);
            }
        }

        /// <summary>
        /// Maps each inverter schedule mode to the text code stored in a V1 schedule, for example
        /// ChargeBattery to "ChargeB" and ImportPower to "Import". Any value that is not listed
        /// throws, so a new enum member needs a case here.
        /// </summary>
        private static string Map(InverterScheduleOperationModeEnum mode)
        {
            switch (mode)
            {
                case InverterScheduleOperationModeEnum.ChargeBattery:
                    return "ChargeB";
                case InverterScheduleOperationModeEnum.DischargeBattery:
                    return "DischargeB";
                case InverterScheduleOperationModeEnum.Auto:
                    return "Auto";
                case InverterScheduleOperationModeEnum.ImportPower:
                    return "Import";
                case InverterScheduleOperationModeEnum.ExportPower:
                    return "Export";
                case InverterScheduleOperationModeEnum.Conserve:
                    return "Conserve";
                default:
                    throw new InvalidOperationException($@"Invalid inverter schedule mode {mode}");
            }
        }

        /// <summary>
        /// Matches the operation mode to an InverterModeValue by member name, case-sensitively, so
        /// the two enums must share names. An undefined numeric value prints as digits, which
        /// TryParse also accepts, so it passes through as the same number.
        /// </summary>
        private static InverterModeValue Map(InverterOperationModeEnum mode)
        {
            if (Enum.TryParse<InverterModeValue>(mode.ToString(), out var result))
            {
                return result;
            }
            
            throw new InvalidOperationException($@"Invalid inverter operation mode {mode}");
        }

        /// <summary>
        /// Does the same name match for schedule modes, used by the V2 schedule mapping. A member
        /// such as ChargeBattery converts only if InverterModeValue declares a member with exactly
        /// that name; otherwise it throws.
        /// </summary>
        private static InverterModeValue MapToV2(InverterScheduleOperationModeEnum mode)
        {
            if (Enum.TryParse<InverterModeValue>(mode.ToString(), out var result))
            {
                return result;
            }

            throw new InvalidOperationException($@"Invalid inverter operation mode {mode}");
        }

        /// <summary>
        /// Builds the V2 patch under the "v2" subtree. scheduleVersion is the current desired
        /// schedules version, or 0 when any part of the path is missing. Actions that write
        /// schedules set the version to this value plus one.
        /// </summary>
        private static string UpdateSI_and_GEN3(SchedulesForCtrlPageDto model, DeviceSettingsDto dto, string ianaTimeZoneId, out Dictionary<string, ScheduleInfoDto> changed)
        {
            var localChanged = new Dictionary<string, ScheduleInfoDto>();
            var deviceSettingsPatch = new Dictionary<string, object>();

            var scheduleVersion = dto.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;

            var localTimeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(ianaTimeZoneId);

            // Models listed in HardwareModelHelpers.SIs handle only the smart relay. Every other
            // V2 model, including the "ESGen2" config, goes through the GEN3 actions.
            if (HardwareModelHelpers.SIs.Contains(dto.IdentityCard.GetModelInfo().HardwareModel))
            {
                // Collects every current schedule whose desired settings carry a smart relay Mode,
                // whatever its priority. The SI action nulls each of these before it writes the
                // requested schedules.
                var scheduleIdsToRemove = dto.Desired?.SettingsV2?.ScheduleSettings?.Schedules?.Where(x => (x.Value?.DesiredScheduledSettings?.SmartRelaySettings?.Mode != null))
                                                                                                    .Select(x => x.Key) ?? Enumerable.Empty<string>().ToList();

                var pendingUpdates = GetPendingUpdatesV2_SI(
                    model.SmartRelayOperation,
                    scheduleIdsToRemove,
                    scheduleVersion,
                    localTimeZone,
                    dto.Desired?.SettingsV2?.SmartRelaySettings);

                // SI actions take only the patch, so changed is returned empty for SI devices.
                pendingUpdates.ToList().ForEach(transform => transform.Invoke(deviceSettingsPatch));
            }
            else
            {
                // GEN3 treats priority 10 as the user level. Both the single smart relay operation
                // and the per-relay operations are passed in, and each one that is non-null adds
                // its own action.
                var pendingUpdates = GetPendingUpdatesV2_GEN3(model.InverterOperation, model.SmartRelayOperation, 
                    dto.Desired?.SettingsV2?.ScheduleSettings?.Schedules, 
                    scheduleVersion, localTimeZone, dto.Desired?.SettingsV2?.SmartRelaySettings, 
                    10, model.RelayOperation);

                pendingUpdates.ToList().ForEach(transform => transform.Invoke(deviceSettingsPatch, localChanged));
            }

            changed = localChanged;
            var result = JsonConvert.SerializeObject(deviceSettingsPatch, Serialization.SettingsIncludeNullsBlueprint);

            return result;
        }

        /// <summary>
        /// Builds the V2 schedule entry for an inverter schedule with priority 10 and the zone id.
        /// The work mode and power go into a dictionary passed as the fourth argument of
        /// SettingsV2DesiredBase, and every other slot stays null.
        /// </summary>
        private static ScheduleV2Dto MapToDeviceTwinScheduleV2(InverterScheduleItemViewModel schedule, DateTimeZone localTimeZone)
        {
            var inverterControlSettings = new Dictionary<string, object>();
            var settings = new SettingsV2DesiredBase(null, null, null, inverterControlSettings, null, null, null, null, null);

            inverterControlSettings[ESGSettingPaths.InverterModeSettingName] = ESGSettingsReader.ToTwinWorkMode(MapToV2(schedule.Mode));
            // Auto always stores a power of 0 (as a long), whatever PowerInWatts holds. Every
            // other mode stores the requested watts.
            inverterControlSettings[ESGSettingPaths.InverterModePowerSettingName] = schedule.Mode == InverterScheduleOperationModeEnum.Auto
                ? 0L
                : schedule.PowerInWatts;

            var startTime = schedule.StartTime.ToUniversalTime();
            var duration = schedule.EndTime.Subtract(schedule.StartTime);

            // A recurring entry stores the day set as a byte, plus the start time of day and the
            // duration. Its absolute start and end fields stay null.
            if (schedule.ScheduleDays != null)
            {
                // repeating schedules shouldn't have UTC start/end time, expect a LocalTime at the inverter's locality
                return new ScheduleV2Dto(
                    10,
                    localTimeZone.Id,
                    null,
                    null,
                    (byte)schedule.ScheduleDays,
                    startTime.TimeOfDay,
                    null,
                    duration,
                    settings);
            }
            else
            {
                var localDateTime = new LocalDateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, startTime.Second);
                ZonedDateTime zonedDateTime;

                try
                {
                    // A one-off start is resolved in localTimeZone. A gap or overlap at that
                    // moment throws and is wrapped below.
                    zonedDateTime = localDateTime.InZoneStrictly(localTimeZone);

                }
                catch (Exception e)
                {
                    throw new InvalidOperationException($@"Schedule start time coincides with a day light savings transition period.", e);
                }

                var instant = zonedDateTime.ToInstant();

                return new ScheduleV2Dto(
                    10,
                    localTimeZone.Id,
                    instant.ToDateTimeUtc(),
                    instant.ToDateTimeUtc().Add(duration),
                    null,
                    null,
                    null,
                    null,
                    settings);
            }
        }

        /// <summary>
        /// Builds a V2 smart relay schedule with priority 10 from a direct request, with its
        /// settings fixed to SmartRelayMode.Schedule. Recurring and one-off times are copied as
        /// given, with no zone conversion. localTimeZone supplies only the id, and the Add*Relay*
        /// callers throw before reaching here when the zone is unknown.
        /// </summary>
        private static ScheduleV2Dto MapSmartRelayScheduleToSchedule(SetRelayScheduleDto schedule, DateTimeZone localTimeZone)
        {
            var relaySettings = new SmartRelaySettingsV2Desired(SmartRelayMode.Schedule);
            var settings = new SettingsV2DesiredBase(relaySettings);

            if (schedule.DaysOfWeekActive != null)
            {
                // repeating schedules shouldn't have UTC start/end time, expect a LocalTime at the inverter's locality
                return new ScheduleV2Dto(
                    10,
                    localTimeZone.Id,
                    null,
                    null,
                    (byte?)schedule.DaysOfWeekActive,
                    schedule.StartRecurring,
                    null,
                    schedule.DurationRecurring,
                    settings);
            }
            else
            {
                return new ScheduleV2Dto(
                    10,
                    localTimeZone.Id,
                    schedule.StartUtc,
                    schedule.EndUtc, 
                    null, 
                    null, 
                    null,
                    null, 
                    settings);
            }
        }

        /// <summary>
        /// This is the view-model form of the smart relay mapping, used by the SI and GEN3 actions.
        /// It converts times the same way as the other view-model mappings, and ScheduleDays.Value
        /// turns the days into a byte.
        /// </summary>
        private static ScheduleV2Dto MapSmartRelayScheduleToSchedule(GenericScheduleItemViewModel schedule, DateTimeZone localTimeZone)
        {
            var relaySettings = new SmartRelaySettingsV2Desired(SmartRelayMode.Schedule);
            var settings = new SettingsV2DesiredBase(relaySettings);

            var startTime = schedule.StartTime.ToUniversalTime();
            var duration = schedule.EndTime.Subtract(schedule.StartTime);

            if (schedule.ScheduleDays != null)
            {
                // repeating schedules shouldn't have UTC start/end time, expect a LocalTime at the inverter's locality
                return new ScheduleV2Dto(
                    10,
                    localTimeZone.Id,
                    null,
                    null,
                    (byte)schedule.ScheduleDays.Value,
                    startTime.TimeOfDay,
                    null,
                    duration,
                    settings);
            }
            else
            {
                var localDateTime = new LocalDateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, startTime.Second);

                ZonedDateTime zonedDateTime;

                try
                {
                    zonedDateTime = localDateTime.InZoneStrictly(localTimeZone);
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException($@"Schedule start time coincides with a day light savings transition period.", e);
                }

                var instant = zonedDateTime.ToInstant();

                return new ScheduleV2Dto(
                    10,
                    localTimeZone.Id,
                    instant.ToDateTimeUtc(),
                    instant.ToDateTimeUtc().Add(duration),
                    null,
                    null, 
                    null,
                    null,
                    settings);
            }
        }

        /// <summary>
        /// This variant serves per-relay operations. Its relay settings are built from the relay
        /// name and the installed flag, and the schedule mode itself is not set. The timing follows
        /// the other view-model mappings, with priority 10.
        /// </summary>
        private static ScheduleV2Dto MapSmartRelayScheduleToScheduleESGEN2(string relayName, bool? isInstalled, GenericScheduleItemViewModel schedule, DateTimeZone localTimeZone)
        {
            var relaySettings = new SmartRelaySettingsV2Desired(relayName, isInstalled);
            var settings = new SettingsV2DesiredBase(relaySettings);

            var startTime = schedule.StartTime.ToUniversalTime();
            var duration = schedule.EndTime.Subtract(schedule.StartTime);

            if (schedule.ScheduleDays != null)
            {
                // repeating schedules shouldn't have UTC start/end time, expect a LocalTime at the inverter's locality
                return new ScheduleV2Dto(
                    10,
                    localTimeZone.Id,
                    null,
                    null,
                    (byte)schedule.ScheduleDays.Value,
                    startTime.TimeOfDay,
                    null,
                    duration,
                    settings);
            }
            else
            {
                var localDateTime = new LocalDateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, startTime.Second);
                ZonedDateTime zonedDateTime;

                try
                {
                    zonedDateTime = localDateTime.InZoneStrictly(localTimeZone);
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException($@"Schedule start time coincides with a day light savings transition period.", e);
                }

                var instant = zonedDateTime.ToInstant();

                return new ScheduleV2Dto(
                    10,
                    localTimeZone.Id,
                    instant.ToDateTimeUtc(), 
                    instant.ToDateTimeUtc().Add(duration), 
                    null, 
                    null, 
                    null, 
                    null, 
                    settings);
            }
        }

        /// <summary>
        /// Reads the current control mode of one named relay. Only the exact names "Relay 1" to
        /// "Relay 4" match, and any other name gives null, so no switch-off is written for it.
        /// </summary>
        private static SmartRelayMode? GetCurrentModeESGEN2(string relayName, SmartRelaySettingsV2Desired smartRelaySettingsV2Desired)
        {
            switch (relayName)
            {
                case "Relay 1":
                    return smartRelaySettingsV2Desired.Relay1ControlMode;
                case "Relay 2":
                    return smartRelaySettingsV2Desired.Relay2ControlMode;
                case "Relay 3":
                    return smartRelaySettingsV2Desired.Relay3ControlMode;
                case "Relay 4":
                    return smartRelaySettingsV2Desired.Relay4ControlMode;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives the key under "relaySettings" for a relay name. Names other than "Relay 1" to
        /// "Relay 4" fall back to "loadControlMode", the key the smart relay paths use.
        /// </summary>
        private static string GetCurrentModePathESGEN2(string relayName)
        {
            switch (relayName)
            {
                case "Relay 1":
                    return "relay1ControlMode";
                case "Relay 2":
                    return "relay2ControlMode";
                case "Relay 3":
                    return "relay3ControlMode";
                case "Relay 4":
                    return "relay4ControlMode";
                default:
                    return "loadControlMode";
            }
        }

        /// <summary>
        /// Writes the mapped mode to v2/relaySettings/loadControlMode. Schedule is written as Off,
        /// which matches the GEN3 action's rule that a relay going into Schedule is switched off
        /// first.
        /// </summary>
        public static void SetRelayMode_GEN3(int relayNumber1Based, RelayMode setMode, Dictionary<string, object> desired)
        {
            var relayMode = MapRelayModeToSmartRelayMode(setMode);

            if (relayMode == SmartRelayMode.Schedule)
            {
                desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")["loadControlMode"] = SmartRelayMode.Off;
            }
            else
            {
                desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")["loadControlMode"] = relayMode;
            }
        }

        /// <summary>
        /// Raises the schedules version to one above the current value and sets the schedule's
        /// entry to null in the v2 schedules list.
        /// </summary>
        public static void DeleteRelaySchedule_GEN3(int relayNumber1Based, string id, Dictionary<string, object> patch, int currentSchedulesVersion)
        {
            var schedules = patch.EnsureSubtree("v2")
                .EnsureSubtree("schedules"); // new value added to settings (R032)
            schedules["version"] = currentSchedulesVersion + 1;
            var schedulesList = schedules.EnsureSubtree("schedules");
            schedulesList[id] = null;
        }

        /// <summary>
        /// Writes one smart relay schedule into the V2 list and nulls each id in idsToRemove. The
        /// version is set to one above currentSchedulesVersion.
        /// </summary>
        public static void AddRelaySchedule_GEN3(int relayNumber1Based, SetRelayScheduleDto schedule, string iANATimeZone, Dictionary<string, object> patch, int currentSchedulesVersion, List<string> idsToRemove)
        {
            var schedules = patch.EnsureSubtree("v2")
                .EnsureSubtree("schedules"); // new value added to settings (R032)
            schedules["version"] = currentSchedulesVersion + 1;
            var schedulesList = schedules.EnsureSubtree("schedules");

            // An id that is not in the TZDB source throws here. The version entry written above is
            // then already in patch.
            var localTimeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(iANATimeZone) ?? throw new Exception($@"Invalid time zone: {iANATimeZone}");

            // Removals come before the add, so if idsToRemove contains the new schedule's own id,
            // the new entry replaces the null.
            foreach (var id in idsToRemove)
            {
                schedulesList[id] = null;
            }

            schedulesList[schedule.Id.ToString()] = MapSmartRelayScheduleToSchedule(schedule, localTimeZone);
        }

        /// <summary>
        /// Yields at most three actions, in order: one for the inverter (Set or Schedule, chosen by
        /// its single Type), one for the smart relay and one for the per-relay operations. Each
        /// action that touches schedules writes version = currentSchedulesVersion + 1. The key is
        /// overwritten with that same number, so one patch raises the version by exactly one.
        /// </summary>
        private static IEnumerable<Action<Dictionary<string, object>, Dictionary<string, ScheduleInfoDto>>> GetPendingUpdatesV2_GEN3(
            InverterOperationViewModel inverterOperation, 
            SmartRelayOperationViewModel smartRelayOperation,
            ReadOnlyDictionary<string, ScheduleV2Dto> currentSchedules,
            int currentSchedulesVersion, 
            DateTimeZone localTimeZone, 
            SmartRelaySettingsV2Desired oldRelaySettings, 
            int userLevelSchedulePriority,
            IEnumerable<RelayOperationViewModel> relayOperation)
        {
            if (inverterOperation != null)
            {
                // A fixed mode writes the work mode and power straight into v2/inverterControl. It
                // then removes the user-level schedules that carry inverter control settings.
                if (inverterOperation.Type == InverterOperationTypeEnum.Set)
                {
                    yield return (desired, changed) =>
                    {
                        desired.EnsureSubtree("v2").EnsureSubtree("inverterControl")[ESGSettingPaths.InverterModeSettingName] = ESGSettingsReader.ToTwinWorkMode(Map(inverterOperation.Mode));
                        desired.EnsureSubtree("v2").EnsureSubtree("inverterControl")[ESGSettingPaths.InverterModePowerSettingName] = inverterOperation.Mode == InverterOperationModeEnum.Auto
                            ? 0L
                            : inverterOperation.PowerInWatts;

                        // Keeps only schedules at the user priority (10 on this path) whose
                        // inverter control dictionary has at least one entry. Relay-only schedules
                        // at that priority stay in place.
                        var currentScheduleIdsToRemoveDesiredState = currentSchedules?.Where(s => s.Value.Priority == userLevelSchedulePriority).Where(s => s.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() == true);

                        if (currentScheduleIdsToRemoveDesiredState?.Any() == true)
                        {
                            var scheduleObject = desired.EnsureSubtree("v2").EnsureSubtree("schedules");
                            var schedulesList = scheduleObject.EnsureSubtree("schedules"); // new value added to settings (R032)
                            foreach (var currentSchedule in currentScheduleIdsToRemoveDesiredState)
                            {
                                schedulesList[currentSchedule.Key] = null;
                                changed[currentSchedule.Key] = null;
                            }
                            // In the Set action the version is raised only when at least one
                            // schedule was removed.
                            scheduleObject["version"] = currentSchedulesVersion + 1;
                        }
                    };
                }

                // The Schedule type replaces the user-level inverter schedules: it nulls the
                // existing ones, then writes each requested schedule. It always raises the
                // version, even when nothing is removed or added.
                if (inverterOperation.Type == InverterOperationTypeEnum.Schedule)
                {
                    yield return (desired, changed) =>
                    {
                        var scheduleObject = desired.EnsureSubtree("v2").EnsureSubtree("schedules");
                        var schedulesList = scheduleObject.EnsureSubtree("schedules"); // new value added to settings (R032)

                        // must delete any pre-existing user schedules in device twin
                        var currentScheduleIdsToRemoveDesiredState = currentSchedules?.Where(s => s.Value.Priority == userLevelSchedulePriority).Where(s => s.Value.DesiredScheduledSettings?.InverterControlSettings?.Any() == true);

                        // A requested schedule with no priority counts as user level. Schedules
                        // that carry any other priority are left out of the patch.
                        var newSchedules = inverterOperation.Schedules?.Where(s => s.Priority == userLevelSchedulePriority || s.Priority == null) ?? Enumerable.Empty<InverterScheduleItemViewModel>();

                        if (currentScheduleIdsToRemoveDesiredState?.Any() == true)
                        {
                            foreach (var currentSchedule in currentScheduleIdsToRemoveDesiredState)
                            {
                                schedulesList[currentSchedule.Key] = null;
                                changed[currentSchedule.Key] = null;
                            }
                        }
                        // New entries are written after the removals. If a requested id matches
                        // one just removed, its new value replaces the null in both dictionaries.
                        foreach (var newSchedule in newSchedules)
                        {
                            var id = newSchedule.Id;
                            schedulesList[id.ToString()] = MapToDeviceTwinScheduleV2(newSchedule, localTimeZone);
                            // The patch gets the V2 shape, while changed gets the V1
                            // ScheduleInfoDto for the same id.
                            changed[id] = MapToDeviceTwinScheduleInfo(newSchedule, localTimeZone);
                        }

                        scheduleObject["version"] = currentSchedulesVersion + 1;
                    };
                }
            }

            // Nulls every current schedule that carries a smart relay Mode, whatever its priority,
            // then applies the requested mode. Unlike the inverter actions, this action records
            // nothing in changed.
            if(smartRelayOperation != null)
            {
                yield return (desired, changed) => {
                    var scheduleObject = desired.EnsureSubtree("v2").EnsureSubtree("schedules");
                    scheduleObject["version"] = currentSchedulesVersion + 1;
                    var schedulesList = scheduleObject.EnsureSubtree("schedules");

                    var idsToDelete = currentSchedules?.Where(s => (s.Value?.DesiredScheduledSettings?.SmartRelaySettings?.Mode != null))
                                                           .Select(x => x.Key) ?? Enumerable.Empty<string>();

                    foreach (var id in idsToDelete)
                    {
                        schedulesList[id] = null;
                    }

                    if (smartRelayOperation.Mode == SmartRelayMode.Schedule)
                    {
                        if (smartRelayOperation.Schedules != null)
                        {
                            foreach (var schedule in smartRelayOperation.Schedules)
                            {
                                schedulesList[schedule.Id] = MapSmartRelayScheduleToSchedule(schedule, localTimeZone);
                            }
                        }


                        // when transitioning from "On" to "Schedule", you have to switch off the relay first, as "Schedule" turns the relay on first
                        var currentSmartRelayMode = oldRelaySettings?.Mode;

                        // The switch-off is written only when the desired mode before this patch
                        // was On. From Off or Auto, only the schedules are written.
                        if (currentSmartRelayMode == SmartRelayMode.On)
                        {
                            desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")["loadControlMode"] = SmartRelayMode.Off;
                        }
                    }
                    else
                    {
                        // smartRelayOperation.Mode becomes 'loadControlMode', set ths load control mode directly
                        desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")["loadControlMode"] = smartRelayOperation.Mode;
                    }
                };
            }

            // Nulls every current schedule that sets any of the four per-relay control modes. Each
            // operation then either writes its schedules or sets its mode, and operations are
            // applied in the order given.
            if (relayOperation != null)
            {
                yield return (desired, changed) =>
                {
                    var scheduleObject = desired.EnsureSubtree("v2").EnsureSubtree("schedules");
                    scheduleObject["version"] = currentSchedulesVersion + 1;
                    var schedulesList = scheduleObject.EnsureSubtree("schedules");

                    var idsToDelete = currentSchedules?.Where(x => x.Value != null)
                                                           .Where(x => x.Value?.DesiredScheduledSettings?.SmartRelaySettings?.Relay1ControlMode != null
                                                               || x.Value?.DesiredScheduledSettings?.SmartRelaySettings?.Relay2ControlMode != null
                                                               || x.Value?.DesiredScheduledSettings?.SmartRelaySettings?.Relay3ControlMode != null
                                                               || x.Value?.DesiredScheduledSettings?.SmartRelaySettings?.Relay4ControlMode != null)
                                                           .Select(x => x.Key) ?? Enumerable.Empty<string>();

                    foreach (var id in idsToDelete)
                    {
                        schedulesList[id] = null;
                    }

                    foreach (var operation in relayOperation)
                    {
                        if (operation.Mode == RelayModes.Schedule)
                        {
                            if (operation.Schedules != null)
                            {
                                foreach (var schedule in operation.Schedules)
                                {
                                    // Schedule ids from the view model are used as list keys
                                    // directly, so a duplicate id across relays keeps the last one
                                    // written.
                                    schedulesList[schedule.Id] = MapSmartRelayScheduleToScheduleESGEN2(operation.RelayName, operation.Installed, schedule, localTimeZone);
                                }
                            }

                            // when transitioning from "On" to "Schedule", you have to switch off the relay first, as "Schedule" turns the relay on first
                            var currentSmartRelayMode = GetCurrentModeESGEN2(operation.RelayName, oldRelaySettings);
                            
                            // GetCurrentModeESGEN2 reads the mode of this relay from the desired
                            // settings as they were before the patch. Only a relay that was On
                            // gets switched off first.
                            if (currentSmartRelayMode == SmartRelayMode.On)
                            {
                                desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")[GetCurrentModePathESGEN2(operation.RelayName)] = SmartRelayMode.Off;
                            }
                        }
                        else
                        {
                            // operation.Mode becomes the relay's control mode, set it directly
                            desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")[GetCurrentModePathESGEN2(operation.RelayName)] = operation.Mode;
                        }
                    }

                };
            }
        }

        /// <summary>
        /// Writes relays/{n}/override for a V1 device. SmartLoadControl clears the override with
        /// null. Other modes go through MapOverride against the relay's base state. For example, On
        /// with BaseState true stores false, and Schedule maps to RelayModes.Schedule, which stores
        /// null.
        /// </summary>
        public static void SetRelayMode_ROSS(RelayDto currentRelay, bool isSmartEnabled, int relayNumber1Based, RelayMode setMode, Dictionary<string, object> desired)
        {
            var relayConfig = desired.EnsureSubtree("relays"); // new value added to settings (R032)

            var relay = relayConfig.EnsureSubtree($@"{relayNumber1Based}");

            if (setMode == RelayMode.SmartLoadControl)
            {
                relay.Add("override", null);
            }
            else
            {
                var newOverride = MapOverride(MapRelayModeToRelayOperation(setMode), currentRelay.BaseState);

                relay.Add("override", newOverride);
            }

            // With the smart feature enabled, the relaySettings load control mode is written as
            // well. Schedule maps to Off here, just as in the V2 helpers.
            if (isSmartEnabled)
            {
                var currentSettings = desired.EnsureSubtree("relaySettings");
                switch (setMode)
                {
                    case RelayMode.Off:
                        currentSettings["loadControlMode"] = SmartRelayMode.Off;
                        break;
                    case RelayMode.On:
                        currentSettings["loadControlMode"] = SmartRelayMode.On;
                        break;
                    case RelayMode.SmartLoadControl:
                        currentSettings["loadControlMode"] = SmartRelayMode.Auto;
                        break;
                    case RelayMode.Schedule:
                        currentSettings["loadControlMode"] = SmartRelayMode.Off;
                        break;
                }
            }
        }
 
        /// <summary>
        /// V1 deletions have no version counter. The entry is nulled under schedules/Schedules,
        /// with a capital S on the inner key.
        /// </summary>
        public static void DeleteRelaySchedule_ROSS(int relayNumber1Based, string id, Dictionary<string, object> patch)
        {
            var scheduleInfo = patch.EnsureSubtree("schedules");
            var schedules = scheduleInfo.EnsureSubtree("Schedules");
            schedules[id.ToString()] = null;
        }

        /// <summary>
        /// Maps the request to the V1 schedule shape first, then nulls idsToRemove, then writes the
        /// new entry. Because of this order, the new schedule wins when its own id is in
        /// idsToRemove.
        /// </summary>
        public static void AddRelaySchedule_ROSS(int relayNumber1Based, SetRelayScheduleDto schedule, string iANATimeZone, Dictionary<string, object> patch, List<string> idsToRemove)
        {
            var scheduleInfo = patch.EnsureSubtree("schedules");
            var schedules = scheduleInfo.EnsureSubtree("Schedules");
            var scheduleInfoDto = MapRelayScheduleToSchedule(schedule, relayNumber1Based);

            foreach (var id in idsToRemove)
            {
                schedules[id] = null;
            }

            schedules[schedule.Id.ToString()] = scheduleInfoDto;
        }

        /// <summary>
        /// Yields the V1 actions. inverterOperation must be non-null because its Type is read when
        /// enumeration starts. A Set adds two actions and a Schedule adds one. The three relay
        /// actions are always appended, even when relayOperation is null.
        /// </summary>
        private static IEnumerable<Action<Dictionary<string, object>, Dictionary<string, ScheduleInfoDto>>> GetPendingUpdates(InverterOperationViewModel inverterOperation, IEnumerable<RelayOperationViewModel> relayOperation, IEnumerable<Guid> currentUserLevelScheduleIds, DateTimeZone localTimeZone, SmartRelaySettingsDesired smartRelaySettings)
        {
            if (inverterOperation.Type == InverterOperationTypeEnum.Set)
            {
                yield return (desired, changed) =>
                {
                    var inverterSetting = desired.EnsureSubtree("inverter");
                    var workMode = Map(inverterOperation.Mode);
                    inverterSetting["workMode"] = workMode;
                    // Auto stores zero watts through the Units.Watt cast. Any other mode stores
                    // PowerInWatts multiplied by Units.Watt.Unit.
                    inverterSetting["workModePowerW"] = workMode == InverterModeValue.Auto ? (Units.Watt)0 : inverterOperation.PowerInWatts * Units.Watt.Unit;
                };

                yield return (desired, changed) =>
                {
                    var scheduleInfo = desired.EnsureSubtree("schedules");
                    // The zone id is written next to the schedules. The clears below then null
                    // every priority-2 schedule and record null for it in changed.
                    scheduleInfo["IanaTimeZoneId"] = localTimeZone.Id;
                    var schedules = scheduleInfo.EnsureSubtree("Schedules");

                    // set to null - reason: clear existing schedules
                    foreach (var id in currentUserLevelScheduleIds)
                    {
                        schedules[id.ToString()] = null;
                        changed[id.ToString()] = null;
                    }
                };
            }

            if (inverterOperation.Type == InverterOperationTypeEnum.Schedule)
            {
                yield return (desired, changed) =>
                {
                    var scheduleInfo = desired.EnsureSubtree("schedules");
                    var schedules = scheduleInfo.EnsureSubtree("Schedules");

                    // Every requested schedule except priority 3 is included, and a null priority
                    // passes because null != 3 is true. The Select is lazy, so
                    // MapToDeviceTwinScheduleInfo and its gap or overlap check run in the loop
                    // below, after the clears.
                    var newSchedules = inverterOperation.Schedules?.Where(s => s.Priority != 3).Select(x => (x.Id, MapToDeviceTwinScheduleInfo(x, localTimeZone))) ?? Enumerable.Empty<(string, ScheduleInfoDto)>();

                    scheduleInfo["IanaTimeZoneId"] = localTimeZone.Id;
                    // clear existing schedules
                    foreach (var id in currentUserLevelScheduleIds)
                    {
                        schedules[id.ToString()] = null;
                        changed[id.ToString()] = null;
                    }

                    foreach (var (id, scheduleInfoDto) in newSchedules)
                    {
                        schedules[id.ToString()] = scheduleInfoDto;
                        // Ids here are strings, so the same key is used in both the patch and
                        // changed.
                        changed[id] = scheduleInfoDto;
                    }
                };
            }

            // after schedule processing, will need to account for relays too

            foreach (var action in GetPendingRelayUpdates(relayOperation, localTimeZone, smartRelaySettings))
            {
                yield return action;
            }
        }

        /// <summary>
        /// Always yields three relay actions, each of which handles a null relayOperation. The
        /// first writes schedules, the second writes overrides, and the third sets the smart
        /// relay's load control mode.
        /// </summary>
        private static IEnumerable<Action<Dictionary<string, object>, Dictionary<string, ScheduleInfoDto>>> GetPendingRelayUpdates(IEnumerable<RelayOperationViewModel> relayOperation, DateTimeZone localTimeZone, SmartRelaySettingsDesired smartRelaySettings)
        {
            yield return (desired, changed) =>
            {
                // apply new
                var newSchedules = relayOperation?.SelectMany(x => x.Schedules?.Select(y => (y.Id, MapRelayScheduleToSchedule(y, x.Mode, x.RelayNumber + 1, localTimeZone))) ?? Enumerable.Empty<(string, ScheduleInfoDto)>())
                    .Where(x => x.Item2 != null) ?? Enumerable.Empty<(string, ScheduleInfoDto)>();

                // This action always runs, so IanaTimeZoneId and an empty Schedules subtree are
                // written even when there are no relay schedules.
                var scheduleInfo = desired.EnsureSubtree("schedules");
                scheduleInfo["IanaTimeZoneId"] = localTimeZone.Id;
                var schedules = scheduleInfo.EnsureSubtree("Schedules");

                foreach (var (id, scheduleInfoDto) in newSchedules)
                {
                    schedules[id.ToString()] = scheduleInfoDto;
                    changed[id] = scheduleInfoDto;
                }
            };

            yield return (desired, changed) =>
            {
                // ToDictionary throws when two operations share an Id. Only Ids "Relay1" to
                // "Relay4" are looked up below, and any other Id gets no override.
                var overrideValues = relayOperation?.ToDictionary(x => x.Id, x => (Override: MapOverride(x), Name: x.RelayName)); 

                if (overrideValues is null)
                    return;
                
                var relayConfig = desired.EnsureSubtree("relays"); // new value added to settings (R032)

                // An operation whose RelayName equals that of the first Auto operation gets a null
                // override. Every other one gets the MapOverride result, which is also null for
                // Auto and Schedule.
                var autoModeRelayOperation = relayOperation.FirstOrDefault(p => p.Mode == RelayModes.Auto);

                for (var r = 1; r <= 4; r++)
                {
                    var relayNameKey = $"Relay{r}";
                    if (overrideValues.ContainsKey(relayNameKey))
                    {
                        var tuple = overrideValues[relayNameKey];
                        // Override keys are the bare numbers "1" to "4", taken from the loop
                        // counter, not from the operation.
                        var relay = relayConfig.EnsureSubtree($@"{r}");

                        if (relayOperation.Any(p => p.Mode == RelayModes.Auto) && autoModeRelayOperation != null)
                        {
                            if (tuple.Name == autoModeRelayOperation.RelayName)
                            {
                                relay.Add("override", null);
                            }
                            else
                            {
                                relay.Add("override", tuple.Override);
                            }
                        }
                        else
                        {
                            relay.Add("override", tuple.Override);
                        }
                    }
                }
            };

            // The operation whose RelayName matches the current smart relay name decides
            // loadControlMode. Schedule writes Off only when the current mode is On, and otherwise
            // leaves the key unwritten.
            yield return (desired, changed) =>
            {
                if (smartRelaySettings != null && relayOperation != null)
                {
                    var targetRelay = relayOperation.FirstOrDefault(p => p.RelayName == smartRelaySettings.Name);

                    if (targetRelay != null)
                    {
                        var smartRelaySettingsPatch = desired.EnsureSubtree("relaySettings");

                        switch (targetRelay.Mode)
                        {
                            case RelayModes.Off:
                                smartRelaySettingsPatch["loadControlMode"] = SmartRelayMode.Off;
                                break;
                            case RelayModes.On:
                                smartRelaySettingsPatch["loadControlMode"] = SmartRelayMode.On;
                                break;
                            case RelayModes.Auto:
                                smartRelaySettingsPatch["loadControlMode"] = SmartRelayMode.Auto;
                                break;
                            case RelayModes.Schedule:
                                if (smartRelaySettings.Mode == SmartRelayMode.On)
                                {
                                    smartRelaySettingsPatch["loadControlMode"] = SmartRelayMode.Off;
                                }
                                break;
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Uses the same rule as SetRelayMode_GEN3, with the SI mapping. Schedule is written as Off
        /// and every other mode as mapped, all under the single loadControlMode key.
        /// </summary>
        public static void SetRelayMode_SI(int relayNumber1Based, RelayMode setMode, Dictionary<string, object> desired)
        {
            var relayModeType = MapRelayModeToSmartRelayModeSiTypes(setMode);

            if (relayModeType == SmartRelayMode.Schedule)
            {
                desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")["loadControlMode"] = SmartRelayMode.Off;
            }
            else
            {
                desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")["loadControlMode"] = relayModeType;
            }
        }

        /// <summary>
        /// Raises the version to one above the current value and nulls the schedule's entry in the
        /// v2 list.
        /// </summary>
        public static void DeleteRelaySchedule_SI(int relayNumber1Based, string id, Dictionary<string, object> patch, int currentSchedulesVersion)
        {
            var schedules = patch.EnsureSubtree("v2").EnsureSubtree("schedules"); // new value added to settings (R032)
            schedules["version"] = currentSchedulesVersion + 1;
            var schedulesList = schedules.EnsureSubtree("schedules");
            schedulesList[id] = null;
        }

        /// <summary>
        /// Follows the same order as AddRelaySchedule_GEN3: the version is written, then the zone
        /// is checked (and throws when unknown), then removals, then the new entry.
        /// </summary>
        public static void AddRelaySchedule_SI(int relayNumber1Based, SetRelayScheduleDto schedule, string iANATimeZone, Dictionary<string, object> patch, int currentSchedulesVersion, List<string> idsToRemove)
        {
            var schedules = patch.EnsureSubtree("v2").EnsureSubtree("schedules"); // new value added to settings (R032)
            schedules["version"] = currentSchedulesVersion + 1;
            var schedulesList = schedules.EnsureSubtree("schedules");

            var localTimeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(iANATimeZone) ?? throw new Exception($@"Invalid time zone: {iANATimeZone}");

            foreach (var id in idsToRemove)
            {
                schedulesList[id] = null;
            }

            schedulesList[schedule.Id.ToString()] = MapSmartRelayScheduleToSchedule(schedule, localTimeZone);
        }

        /// <summary>
        /// Builds a one-off SI schedule with no zone id. Its "InverterControl" flag comes from the
        /// requested mode, its end is start + duration, and its priority comes from the caller.
        /// This time the inverter control dictionary is passed as the second argument of
        /// SettingsV2DesiredBase.
        /// </summary>
        public static ScheduleV2Dto GetPowerModeSchedule_SI(PowerModeSchedule modeSchedule, int schedulePriority)
        {
            var inverterControl = new Dictionary<string, object>();
            inverterControl.Add("InverterControl", MapInverterModeValueToBool(modeSchedule.Mode.Mode));

            var settings = new SettingsV2DesiredBase(null, inverterControl, null, null, null, null, null, null, null);
            
            var schedule = new ScheduleV2Dto(schedulePriority, null, modeSchedule.StartTimeUtc, modeSchedule.StartTimeUtc.Add(modeSchedule.Duration), null, null, null, null, settings);

            return schedule;
        }

        /// <summary>
        /// This reverses MapInverterModeValueToBool only in part. true always reads back as
        /// Hibernate, so a schedule built from Offgrid or Stop is reported as Hibernate, and false
        /// reads back as Auto.
        /// </summary>
        public static InverterModeValue GetInverterModeFromInverterControl_SI(bool inverterControl)
        {
            return inverterControl
                ? InverterModeValue.Hibernate
                : InverterModeValue.Auto;
        }

        /// <summary>
        /// Yields one action, so smartRelayOperation must be non-null. currentSmartRelayScheduleIds
        /// is a lazy query over the current settings and is evaluated again for each Contains
        /// check.
        /// </summary>
        private static IEnumerable<Action<Dictionary<string, object>>> GetPendingUpdatesV2_SI(SmartRelayOperationViewModel smartRelayOperation, IEnumerable<string> currentSmartRelayScheduleIds, int currentSchedulesVersion, DateTimeZone localTimeZone, SmartRelaySettingsV2Desired oldRelaySettings)
        {
            yield return (desired) => {

                var scheduleObject = desired.EnsureSubtree("v2").EnsureSubtree("schedules");
                scheduleObject["version"] = currentSchedulesVersion + 1;
                var schedulesList = scheduleObject.EnsureSubtree("schedules");
                foreach (var id in currentSmartRelayScheduleIds)
                {
                    schedulesList[id] = null;
                }

                // Requested schedules are written after the nulls, so an id that already existed
                // ends up with its new value. Both branches below write the same entry.
                if (smartRelayOperation.Mode == SmartRelayMode.Schedule)
                {
                    if (smartRelayOperation.Schedules != null)
                    {
                        foreach (var schedule in smartRelayOperation.Schedules)
                        {
                            if (!currentSmartRelayScheduleIds.Contains(schedule.Id))
                            {
                                schedulesList[schedule.Id] = MapSmartRelayScheduleToSchedule(schedule, localTimeZone);
                            }
                            else
                            {
                                schedulesList[schedule.Id] = MapSmartRelayScheduleToSchedule(schedule, localTimeZone); //redundant, but just in case it caters for future change as the rest of the code base
                            }
                        }
                    }

                    // when transitioning from "On" to "Schedule", you have to switch off the relay first, as "Schedule" turns the relay on first
                    var currentSmartRelayMode = oldRelaySettings?.Mode;

                    if (currentSmartRelayMode == SmartRelayMode.On)
                    {
                        desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")["loadControlMode"] = SmartRelayMode.Off;
                    }
                }
                else
                {
                    // smartRelayOperation.Mode becomes 'loadControlMode', set ths load control mode directly
                    desired.EnsureSubtree("v2").EnsureSubtree("relaySettings")["loadControlMode"] = smartRelayOperation.Mode;
                }
            };
        }

        /// <summary>
        /// Maps a requested relay mode to the smart relay mode, with SmartLoadControl becoming
        /// Auto. Null or an unlisted value falls back to Off rather than throwing.
        /// </summary>
        internal static SmartRelayMode MapRelayModeToSmartRelayMode(RelayMode? relayMode)
        {
            if (relayMode != null)
            {
                switch(relayMode.Value)
                {
                    case RelayMode.On:
                        return SmartRelayMode.On;
                    case RelayMode.Off:
                        return SmartRelayMode.Off;
                    case RelayMode.Schedule:
                        return SmartRelayMode.Schedule;    
                    case RelayMode.SmartLoadControl:
                        return SmartRelayMode.Auto;
                    default:
                        break;
                }
            }

            return SmartRelayMode.Off;
        }

        /// <summary>
        /// Unlike the smart relay mappings, an unlisted value throws an ArgumentException here.
        /// </summary>
        internal static RelayModes MapRelayModeToRelayOperation(RelayMode relayMode)
        {
            switch (relayMode)
            {
                case RelayMode.SmartLoadControl:
                    return RelayModes.Auto;
                case RelayMode.On:
                    return RelayModes.On;
                case RelayMode.Off:
                    return RelayModes.Off;
                case RelayMode.Schedule:
                    return RelayModes.Schedule;
                default:
                    throw new ArgumentException($@"Invalid relay mode: {relayMode}", nameof(relayMode));
            }
        }

        /// <summary>
        /// The mapping is the same as MapRelayModeToSmartRelayMode, and null or an unlisted value
        /// also gives Off. It is used by SetRelayMode_SI.
        /// </summary>
        internal static SmartRelayMode MapRelayModeToSmartRelayModeSiTypes(RelayMode? relayMode)
        {
            if (relayMode != null)
            {
                switch (relayMode.Value)
                {
                    case RelayMode.On:
                        return SmartRelayMode.On;
                    case RelayMode.Off:
                        return SmartRelayMode.Off;
                    case RelayMode.Schedule:
                        return SmartRelayMode.Schedule;
                    case RelayMode.SmartLoadControl:
                        return SmartRelayMode.Auto;
                    default:
                        break;
                }
            }

            return SmartRelayMode.Off;
        }

        /// <summary>
        /// Offgrid, Hibernate and Stop give true. Auto, NoMode, null and any unlisted value give
        /// false.
        /// </summary>
        internal static bool MapInverterModeValueToBool(InverterModeValue? inverterMode)
        {
            if (inverterMode != null)
            {
                switch (inverterMode)
                {
                    case InverterModeValue.Offgrid:
                        return true;
                    case InverterModeValue.Hibernate:
                        return true;
                    case InverterModeValue.Stop:
                        return true;
                    case InverterModeValue.Auto:
                        return false;
                    case InverterModeValue.NoMode:
                        return false;
                    default:
                        break;
                }
            }

            return false;
        }
    }
}
