/*
 * Turns a device's desired settings into relay view models, and turns relay control requests into
 * settings patches. GetSplitModel is the core. MapRelays lazily yields up to four per-relay
 * entries, read from numbered V2 smart relay fields on ESGen2 hardware and from relay and schedule
 * settings otherwise. MapSmartRelay builds the single smart relay entry, after which the relay
 * with the matching name may be switched to SmartLoadControl. GetRelays merges both into 1-based
 * unified relays, and GetPatch uses GetRelays to find the target relay before a settings builder
 * writes mode and schedule changes into a dictionary patch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NodaTime;

using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.ViewModels;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public static class RelaySettingsHelper
    {
        /// <summary>
        /// Returns GetSplitModel's tuple unchanged: the per-relay entries, the smart relay entry
        /// and any consistency errors found while reconciling them.
        /// </summary>
        public static (List<RelayDto>,SmartRelayDto, List<string>) GetForCtrlPage(DeviceInfoAndSettings dto, DateTime utcNow)
        {
            return RelaySettingsHelper.GetSplitModel(dto, utcNow);
        }

        public static (List<UnifiedRelayDto> relays, List<string> localErrors) GetRelays(DeviceInfoAndSettings dto, DateTime utcNow)
        {
            // The localErrors list from the split model is reused, so errors added below are
            // appended after those already found there.
            var (relays, smartRelay, localErrors) = RelaySettingsHelper.GetSplitModel(dto, utcNow);

            var unifiedRelays = new List<UnifiedRelayDto>();

            // On settings V2 models the result holds at most one relay, built from the smart relay
            // entry and always numbered 1. The per-relay list is ignored on that path.
            if (dto.IdentityCard.GetModelInfo().IsSettingsV2)
            {
                // An uninstalled smart relay gives an empty list.
                if (smartRelay != null && smartRelay.Installed)
                {
                    var unifiedRelay = new UnifiedRelayDto(1, smartRelay.RelayName, smartRelay.Mode, smartRelay.Schedules, smartRelay.Installed, smartRelay.IsNormallyOpen,
                        smartRelay.IsSmartRelayEnabled);
                    unifiedRelays.Add(unifiedRelay);
                }
            }
            else
            {
                foreach (var relay in relays)
                {
                    // A null BaseState is treated as false, so a relay with no base state is
                    // reported as normally open.
                    var normallyOpen = !relay.BaseState.GetValueOrDefault();
                    // smartRelay comes from MapSmartRelay, which always constructs a new object,
                    // so it is not null here.
                    var matchesByName = relay.RelayName == smartRelay.RelayName;
                    // When NominatedRelayStartsFromTwo is set, the nominated number is shifted
                    // down by one. For example, nominated 2 with the flag set gives 1, which
                    // matches the relay whose RelayNumber0Based is 1. A null nominated value stays
                    // null and matches no relay.
                    int? indexOfSmartLoadControlRelay = smartRelay.NominatedRelay0Based - (smartRelay.NominatedRelayStartsFromTwo ? 1 : 0);
                    var matchesByIndex = relay.RelayNumber0Based == indexOfSmartLoadControlRelay;

                    // Name and index are expected to agree. A relay that matches by only one of
                    // them is still emitted, but it adds an error listing both names and both
                    // numbers.
                    if (matchesByName != matchesByIndex)
                    {
                        localErrors.Add(string.Format("Relay numbers do not match: {0}, {1}, {2} vs {3}", relay.RelayName, smartRelay.RelayName, relay.RelayNumber0Based, indexOfSmartLoadControlRelay));
                    }

                    // Only the name match decides smart status, so when name and index disagree
                    // the index has no effect on this flag.
                    var isSmartEnabled = matchesByName && smartRelay.IsSmartRelayEnabled;

                    // Adding one converts back to the 1-based number that GetPatch looks up
                    // through RelayNumber1Based.
                    var unifiedRelay = new UnifiedRelayDto(relay.RelayNumber0Based + 1, relay.RelayName, relay.Mode, relay.Schedules, relay.Installed, normallyOpen, isSmartEnabled);
                    unifiedRelays.Add(unifiedRelay);
                }
            }

            return (unifiedRelays, localErrors);
        }


        /// <summary>
        /// Converts the public API relay mode to the internal RelayMode. LoadOn and LoadOff become
        /// On and Off, and any value outside the four handled cases throws.
        /// </summary>
        internal static RelayMode ToRelayMode(Public.Api.Relays.RelayMode mode)
        {
            switch (mode)
            {
                case Public.Api.Relays.RelayMode.Schedule:
                    return RelayMode.Schedule;
                case Public.Api.Relays.RelayMode.LoadOn:
                    return RelayMode.On;
                case Public.Api.Relays.RelayMode.LoadOff:
                    return RelayMode.Off;
                case Public.Api.Relays.RelayMode.SmartLoadControl:
                    return RelayMode.SmartLoadControl;
                default:
                    throw new Exception(string.Format("Unknown relay mode {0}", mode));
            }
        }


        /// <summary>
        /// Translates one relay control request into a settings patch without applying it. Messages
        /// describe each change that is queued. Processing stops at the first error, and the tuple
        /// is returned at that point with whatever entries the builder has already written, or with
        /// a null patch when schedule validation fails. A non-Schedule mode is handled on its own
        /// path and returns straight after being set.
        /// </summary>
        public static (List<string> info, List<string> errors, Dictionary<string, object> dto)
            GetPatch(DeviceInfoAndSettings deviceInfoAndSettings, IClock clock, Public.Api.Relays.RelayControlSetRequestDto request, string iANATimeZone, Duration schedulesRemoveOlderThan)
        {
            var serialNumber = deviceInfoAndSettings.IdentityCard.SerialNumber;

            var patch = new Dictionary<string, object>();

            var messages = new List<string>();
            var errors = new List<string>();

            // The relay is resolved from the current desired settings, so the schedule ids checked
            // below are those already stored, not ones added in this request.
            var (relays, _) = GetRelays(deviceInfoAndSettings, clock.GetCurrentInstant().ToDateTimeUtc()); 

            // SingleOrDefault would throw on two relays with one number. GetRelays yields each
            // number at most once, because MapRelays visits relays 1 to 4 once each and the V2
            // path yields a single relay.
            var relay = relays.SingleOrDefault(cr => cr.RelayNumber1Based == request.RelayNumber);
            if (relay == null)
            {
                errors.Add("Relay not found");
                return (messages, errors, patch);
            }

            // The builder is chosen for this device, and every change it queues goes into the same
            // patch dictionary.
            var settingsBuilder = Readers.SettingsBuilderProvider.Get(deviceInfoAndSettings, clock);

            // A null SetMode or a Schedule mode skips this block, and only the schedule add and
            // delete lists are processed.
            if (request.SetMode != null)
            {
                var requestedMode = request.SetMode;
                if (requestedMode != Public.Api.Relays.RelayMode.Schedule) // Setting schedule implicitly works through editing schedules
                {
                    // IsSmartEnabled comes from GetRelays. It is true only for the relay named by
                    // an enabled smart relay, or for the single V2 relay when smart control is
                    // enabled.
                    if (request.SetMode == Public.Api.Relays.RelayMode.SmartLoadControl && !relay.IsSmartEnabled)
                    {
                        errors.Add("Relay is not Smart. Unable to set SmartLoadControl mode.");
                        return (messages, errors, patch);
                    }

                    // Schedules sent together with a mode are accepted only for LoadOff. LoadOn
                    // and SmartLoadControl reject them.
                    if (request.AddSchedules?.Any() == true)
                    {
                        if (request.SetMode == Public.Api.Relays.RelayMode.LoadOn || request.SetMode == Public.Api.Relays.RelayMode.SmartLoadControl)
                        {
                            errors.Add($"Schedules provided with '{request.SetMode}' mode. This is an incompatible setup. Please provide either a non-schedule mode or schedules.");
                            return (messages, errors, patch);
                        }

                        // For LoadOff, every existing schedule of the relay is queued for deletion
                        // before the mode is set. The schedules in AddSchedules are not added on
                        // this path, because the method returns below.
                        foreach (var schedule in relay.Schedules)
                        {
                            settingsBuilder.DeleteRelaySchedule(request.RelayNumber, schedule.Id, patch);
                        }

                        settingsBuilder.SetRelayMode(request.RelayNumber, RelaySettingsHelper.ToRelayMode(request.SetMode.Value), patch);
                        messages.Add($"Set mode to {request.SetMode} and deleted all schedules.");
                    }
                    else
                    {
                        settingsBuilder.SetRelayMode(request.RelayNumber, RelaySettingsHelper.ToRelayMode(request.SetMode.Value), patch);
                        messages.Add($"Set mode to {request.SetMode}.");
                    }

                    // Returning here means that AddSchedules and DeleteSchedules are not processed
                    // once a non-Schedule mode has been set.
                    return (messages, errors, patch);
                }
            }

            if (request.AddSchedules != null)
            {
                foreach (var inputSchedule in request.AddSchedules)
                {
                    Public.Api.Relays.SetRelayScheduleDto requestedSchedule;
                    // A missing or empty id is replaced by a fresh Guid, and the other fields are
                    // copied into a new DTO.
                    if (inputSchedule.Id == null || inputSchedule.Id == Guid.Empty)
                    {
                        requestedSchedule = new Public.Api.Relays.SetRelayScheduleDto(Guid.NewGuid(), inputSchedule.DaysOfWeekActive, inputSchedule.StartUtc,
                            inputSchedule.EndUtc, inputSchedule.StartRecurring, inputSchedule.DurationRecurring);
                    }
                    else
                    {
                        requestedSchedule = inputSchedule;
                    }

                    // Existing schedule ids are strings, so the Guid is compared in its ToString
                    // form.
                    if (relay.Schedules.Any(s => s.Id == requestedSchedule.Id.ToString()))
                    {
                        errors.Add($"Schedule '{requestedSchedule.Id}' already exists");
                        return (messages, errors, patch);
                    }

                    // Counts how often this id appears in the request itself. An explicit id
                    // counts itself once, so two entries sharing an id fail here. A freshly
                    // generated Guid does not appear in the request, so it counts zero and passes.
                    if (request.AddSchedules.Count(s => s.Id == requestedSchedule.Id) > 1)
                    {
                        errors.Add($"Multiple definitions for '{requestedSchedule.Id}'.");
                        return (messages, errors, patch);
                    }

                    // GetIssues is checked against the current time. A null result means the
                    // schedule is accepted, and any other value is reported as text.
                    var issues = requestedSchedule.GetIssues(clock.GetCurrentInstant().ToDateTimeUtc());
                    if (issues != null)
                    {
                        errors.Add($"Schedule '{requestedSchedule.Id}': {issues}");
                        // Unlike the other failures, this path returns a null patch and drops
                        // schedules queued earlier in the loop.
                        return (messages, errors, null);
                    }

                    // The time zone and removal age are passed through unchanged to the builder,
                    // together with the shared patch.
                    settingsBuilder.AddRelaySchedule(request.RelayNumber, requestedSchedule, iANATimeZone, patch, schedulesRemoveOlderThan);
                    messages.Add($"Added schedule {requestedSchedule.Id}");
                }
            }

            if (request.DeleteSchedules != null)
            {
                foreach (var scheduleId in request.DeleteSchedules)
                {
                    // A delete must name a schedule already stored on the relay. An id added
                    // earlier in this same request is not in relay.Schedules, so it is reported as
                    // not found.
                    if (relay.Schedules.Any(s => s.Id == scheduleId))
                    {
                        settingsBuilder.DeleteRelaySchedule(request.RelayNumber, scheduleId, patch);
                        messages.Add("Deleted schedule " + scheduleId);
                    }
                    else
                    {
                        errors.Add("Schedule '" + scheduleId + "' not found");
                        return (messages, errors, patch);
                    }
                }
            }

            return (messages, errors, patch);
        }

        /// <summary>
        /// Builds the relay list and the smart relay entry, then reconciles them. When the smart
        /// relay is enabled and in SmartLoadControl mode, the relay with the same name is shown as
        /// SmartLoadControl unless it is in Schedule mode or has an override. If no relay has that
        /// name, an error is recorded and nothing is changed.
        /// </summary>
        public static (List<RelayDto> relays, SmartRelayDto smartLoadControl, List<string> localErrors) GetSplitModel(DeviceInfoAndSettings dto, DateTime utcNow)
        {
            // ToList runs the lazy MapRelays iterator once, so the mode change below is made on
            // the same objects that are returned.
            var viewModel = new
            {
                RelayOperation = MapRelays(dto, utcNow).ToList(),
                SmartRelayOperation = MapSmartRelay(dto, utcNow)
            };

            List<string> localErrors = new List<string>();

            if (viewModel.SmartRelayOperation.IsSmartRelayEnabled && viewModel.SmartRelayOperation.Mode == RelayMode.SmartLoadControl)
            {
                var smartRelay = viewModel.RelayOperation.FirstOrDefault(p => p.RelayName == viewModel.SmartRelayOperation.RelayName);
                if (smartRelay != null)
                {
                    if (smartRelay.Mode != RelayMode.Schedule && smartRelay.Override == null)
                    {
                        smartRelay.Mode = RelayMode.SmartLoadControl;
                    }
                }
                else
                {
                    localErrors.Add("Smart relay section in desired twins should have a relay name from relay settings");
                }
            }

            return (viewModel.RelayOperation, viewModel.SmartRelayOperation, localErrors);
        }

        /// <summary>
        /// Lazily yields up to four relays in number order. Uninstalled relays are skipped only
        /// when the device software supports configurable relays. If the relevant schedule settings
        /// are null, nothing is yielded at all.
        /// </summary>
        private static IEnumerable<RelayDto> MapRelays(DeviceInfoAndSettings dto, DateTime utcNow)
        {
            if (dto.IdentityCard.HardwareConfig == "ESGen2")
            {
                // This check also guarantees that SettingsV2 is not null for the direct SettingsV2
                // accesses in the loop below.
                if (dto.Desired.SettingsV2?.ScheduleSettings == null) { yield break; }
                // Keeps schedules that have not ended, have both start and end set, and set a
                // control mode for at least one relay. A null Schedules dictionary becomes an
                // empty one.
                var schedules = dto.Desired.SettingsV2?.ScheduleSettings?.Schedules
                    ?.Where(x => x.Value != null)
                    .Where(x => CurrentOrFutureScheduleESGEN2(x.Value, utcNow))
                    .Where(x => x.Value.DesiredScheduledSettings.SmartRelaySettings?.Relay1ControlMode != null
                                || x.Value.DesiredScheduledSettings.SmartRelaySettings?.Relay2ControlMode != null
                                || x.Value.DesiredScheduledSettings.SmartRelaySettings?.Relay3ControlMode != null
                                || x.Value.DesiredScheduledSettings.SmartRelaySettings?.Relay4ControlMode != null
                    )
                    .Where(x => IsValidUtcScheduleESGEN2(x.Value))
                    ?? new Dictionary<string, ScheduleV2Dto>();

                Dictionary<int, IEnumerable<KeyValuePair<Guid, ScheduleInfoDto>>> schedulesByRelayId = new Dictionary<int, IEnumerable<KeyValuePair<Guid, ScheduleInfoDto>>>();

                foreach (var schedule in schedules)
                {
                    // new Guid parses the dictionary key and throws a FormatException when the key
                    // is not a Guid. Days of week, action name and parameter are left unset, so
                    // only the timing fields are carried over.
                    var scheduleKvp = new KeyValuePair<Guid, ScheduleInfoDto>(new Guid(schedule.Key),
                        new ScheduleInfoDto(
                        schedule.Value.Priority,
                        schedule.Value.StartAtUtc,
                        schedule.Value.EndAtUtc,
                        schedule.Value.StartTimeOfDay,
                        schedule.Value.Duration,
                        daysOfWeekActive: null,
                        actionName: null,
                        actionParameter: 0));

                    // The same schedule entry is added under every relay whose control mode it
                    // sets, so one schedule can appear on several relays.
                    if ((schedule.Value.DesiredScheduledSettings.SmartRelaySettings?.Relay1ControlMode) != null)
                    {
                        AddScheduleForRelay(schedulesByRelayId, 1, scheduleKvp);
                    }
                    if ((schedule.Value.DesiredScheduledSettings.SmartRelaySettings?.Relay2ControlMode) != null)
                    {
                        AddScheduleForRelay(schedulesByRelayId, 2, scheduleKvp);
                    }
                    if ((schedule.Value.DesiredScheduledSettings.SmartRelaySettings?.Relay3ControlMode) != null)
                    {
                        AddScheduleForRelay(schedulesByRelayId, 3, scheduleKvp);
                    }
                    if ((schedule.Value.DesiredScheduledSettings.SmartRelaySettings?.Relay4ControlMode) != null)
                    {
                        AddScheduleForRelay(schedulesByRelayId, 4, scheduleKvp);
                    }
                }

                for (var relayNumber1Based = 1; relayNumber1Based <= 4; relayNumber1Based++)
                {
                    // The switch below overwrites Name, Installed, BaseState and Override from the
                    // matching numbered fields of the V2 smart relay settings.
                    var relay = new IndividualRelayDesiredSettings(false, false, false, null);
                    switch (relayNumber1Based)
                    {
                        case 1:
                            relay.Name = "Relay 1";
                            relay.Installed = dto.Desired.SettingsV2.SmartRelaySettings?.Relay1Installed;
                            relay.BaseState = dto.Desired.SettingsV2.SmartRelaySettings?.Relay1ActiveHigh;
                            relay.Override = MapESGEN2RelayOverride(dto.Desired.SettingsV2.SmartRelaySettings?.Relay1ControlMode);
                            break;
                        case 2:
                            relay.Name = "Relay 2";
                            relay.Installed = dto.Desired.SettingsV2.SmartRelaySettings?.Relay2Installed;
                            relay.BaseState = dto.Desired.SettingsV2.SmartRelaySettings?.Relay2ActiveHigh;
                            relay.Override = MapESGEN2RelayOverride(dto.Desired.SettingsV2.SmartRelaySettings?.Relay2ControlMode);
                            break;
                        case 3:
                            relay.Name = "Relay 3";
                            relay.Installed = dto.Desired.SettingsV2.SmartRelaySettings?.Relay3Installed;
                            relay.BaseState = dto.Desired.SettingsV2.SmartRelaySettings?.Relay3ActiveHigh;
                            relay.Override = MapESGEN2RelayOverride(dto.Desired.SettingsV2.SmartRelaySettings?.Relay3ControlMode);
                            break;
                        case 4:
                            relay.Name = "Relay 4";
                            relay.Installed = dto.Desired.SettingsV2.SmartRelaySettings?.Relay4Installed;
                            relay.BaseState = dto.Desired.SettingsV2.SmartRelaySettings?.Relay4ActiveHigh;
                            relay.Override = MapESGEN2RelayOverride(dto.Desired.SettingsV2.SmartRelaySettings?.Relay4ControlMode);
                            break;
                    }

                    // With configurable-relay support, a relay whose Installed is null or false is
                    // left out entirely. Without that support, such a relay is yielded with
                    // Installed set to false.
                    if ((dto.IdentityCard?.SoftwareVersion?.SupportsRossConfigurableRelays ?? false) && !(relay.Installed ?? false))
                    {
                        continue;
                    }

                    // A relay with no schedules gets an empty sequence, which Map turns into an
                    // empty schedule list and a non-Schedule mode.
                    if (schedulesByRelayId.TryGetValue(relayNumber1Based, out var schedulesList))
                    {
                        yield return Map(relay, schedulesList, relayNumber1Based);
                    }
                    else
                    {
                        yield return Map(relay, Enumerable.Empty<KeyValuePair<Guid, ScheduleInfoDto>>(), relayNumber1Based);
                    }
                }
            }
            else
            {
                if (dto.Desired.ScheduleSettings == null) { yield break; }
                // Keeps current or future relay schedules that have either a complete recurring
                // definition or a complete one-off definition. They are grouped by
                // ActionParameter, which is looked up below as the 1-based relay number.
                var schedulesById =
                    dto.Desired.ScheduleSettings.Schedules.Where(x => x.Value != null)
                       .Where(x => CurrentOrFutureSchedule(x.Value, utcNow))
                       .Where(x => x.Value.ActionName == "Relay")
                       .Where(x => IsValidRecurringSchedule(x.Value) || IsValidUtcSchedule(x.Value))
                       .GroupBy(x => x.Value.ActionParameter)
                       .ToDictionary(x => x.Key, x => x.AsEnumerable());

                for (var relayNumber1Based = 1; relayNumber1Based <= 4; relayNumber1Based++)
                {
                    var relay = dto.Desired.RelaySettings.GetRelayFromId(relayNumber1Based);
                    if ((dto.IdentityCard?.SoftwareVersion?.SupportsRossConfigurableRelays ?? false) && !(relay.Installed ?? false))
                    {
                        continue;
                    }

                    if (schedulesById.TryGetValue(relayNumber1Based, out var schedules))
                    {
                        yield return Map(relay, schedules, relayNumber1Based);
                    }
                    else
                    {
                        yield return Map(relay, Enumerable.Empty<KeyValuePair<Guid, ScheduleInfoDto>>(), relayNumber1Based);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the view entry for one relay. The name falls back to "Relay" plus the number with
        /// no space, so an unnamed relay 3 becomes "Relay3", the same form as ObsoleteId.
        /// </summary>
        private static RelayDto Map(IndividualRelayDesiredSettings relay, IEnumerable<KeyValuePair<Guid, ScheduleInfoDto>> schedules, int relayNumber1Based)
        {
            var relayName = string.IsNullOrEmpty(relay.Name) ? string.Format("Relay{0}", relayNumber1Based) : relay.Name;

            // When an override exists, Mode XORs it with BaseState: override true with base false
            // gives true and On, while override true with base true gives false and Off. A null
            // BaseState makes the lifted XOR null, which maps to Off. Any schedule takes
            // precedence over both.
            return new RelayDto
            {
                ObsoleteId = string.Format("Relay{0}", relayNumber1Based),
                Mode = Map(relay.Override.HasValue ? relay.Override ^ relay.BaseState : false, schedules.Any()),
                RelayName = relayName,
                RelayNumber0Based = relayNumber1Based - 1,
                Schedules = schedules.Select(x => MapRelaySchedule(x.Key.ToString(), x.Value)).ToList(),
                Installed = relay.Installed ?? false,
                BaseState = relay.BaseState,
                Override = relay.Override
            };
        }

        private static RelayScheduleDto MapRelaySchedule(string id, ScheduleInfoDto schedule)
        {
            return new RelayScheduleDto(id, schedule.DaysOfWeekActive, schedule.StartAtUtc, schedule.EndAtUtc, schedule.DailyStartTime, schedule.ScheduleDuration);
        }

        /// <summary>
        /// Schedules take precedence over the on state, and a null or false state gives Off.
        /// </summary>
        private static RelayMode Map(bool? isOn, bool anySchedules)
        {
            if (anySchedules)
            {
                return RelayMode.Schedule;
            }
            if (isOn.HasValue && isOn.Value)
            {
                return RelayMode.On;
            }
            return RelayMode.Off;
        }

        /// <summary>
        /// Recurring schedules, those with days set, are always kept. Other schedules are kept if
        /// they have no end or end after utcNow, so an end exactly equal to utcNow is dropped.
        /// </summary>
        private static bool CurrentOrFutureSchedule(ScheduleInfoDto schedule, DateTime utcNow)
        {
            return schedule.DaysOfWeekActive.HasValue || !schedule.EndAtUtc.HasValue || schedule.EndAtUtc.Value > utcNow;
        }

        private static bool IsValidRecurringSchedule(ScheduleInfoDto schedule)
        {
            return schedule.DaysOfWeekActive.HasValue && schedule.DailyStartTime.HasValue && schedule.ScheduleDuration.HasValue;
        }

        private static bool IsValidUtcSchedule(ScheduleInfoDto schedule)
        {
            // This check excludes the recurring one: a schedule with every recurring field set is
            // never counted as one-off, even if start and end are also set.
            return !IsValidRecurringSchedule(schedule) && schedule.StartAtUtc.HasValue && schedule.EndAtUtc.HasValue;
        }

        private static bool CurrentOrFutureScheduleV2(ScheduleV2Dto schedule, DateTime utcNow)
        {
            // Keeps a schedule whose DaysOfWeekActive equals 127, or one with no end or an end
            // after utcNow. Any other day value still needs an end that has not passed.
            return schedule.DaysOfWeekActive == 127 || !schedule.EndAtUtc.HasValue || schedule.EndAtUtc.Value > utcNow;
        }
        private static bool IsValidRecurringScheduleV2(ScheduleV2Dto schedule)
        {
            return schedule.DaysOfWeekActive.HasValue && schedule.StartTimeOfDay.HasValue && schedule.Duration.HasValue;
        }

        private static bool IsValidUtcScheduleV2(ScheduleV2Dto schedule)
        {
            return !IsValidRecurringScheduleV2(schedule) && schedule.StartAtUtc.HasValue && schedule.EndAtUtc.HasValue;
        }

        private static bool CurrentOrFutureScheduleESGEN2(ScheduleV2Dto schedule, DateTime utcNow)
        {
            // Unlike the V2 check, days of week are not considered here, and only the end time
            // decides.
            return !schedule.EndAtUtc.HasValue || schedule.EndAtUtc.Value > utcNow;
        }

        private static bool IsValidUtcScheduleESGEN2(ScheduleV2Dto schedule)
        {
            // For ESGen2, only schedules with both a start and an end pass, and recurring fields
            // are not checked.
            return schedule.StartAtUtc.HasValue && schedule.EndAtUtc.HasValue;
        }

        /// <summary>
        /// Creates each relay's list on first use. The cast back to List holds because this method
        /// is the only code that stores values in the dictionary.
        /// </summary>
        private static void AddScheduleForRelay(Dictionary<int, IEnumerable<KeyValuePair<Guid, ScheduleInfoDto>>> byRelay, int relayNumber1Based, KeyValuePair<Guid, ScheduleInfoDto> schedule)
        {
            if (!byRelay.TryGetValue(relayNumber1Based, out var list))
            {
                list = new List<KeyValuePair<Guid, ScheduleInfoDto>>();
                byRelay[relayNumber1Based] = list;
            }
            ((List<KeyValuePair<Guid, ScheduleInfoDto>>)list).Add(schedule);
        }

        /// <summary>
        /// Chooses where the smart relay's name, installed flag and mode come from. ESGen2 hardware
        /// and the fallback case read SettingsV2, while non-EMS software that supports smart load
        /// control reads the legacy SmartRelaySettings. Schedules always come from SettingsV2, and
        /// the enabled flag, nominated relay and active-high values come from the desired-settings
        /// reader.
        /// </summary>
        private static SmartRelayDto MapSmartRelay(DeviceInfoAndSettings dto, DateTime utcNow)
        {
            string relayName = null;
            bool? installed;
            RelayMode? mode;

            RossVersion version = dto.IdentityCard?.SoftwareVersion;
            if (dto.IdentityCard?.HardwareConfig == "ESGen2")
            {
                relayName = dto.Desired.SettingsV2?.SmartRelaySettings?.Name;
                installed = dto.Desired.SettingsV2?.SmartRelaySettings?.Installed;
                mode = Map(dto.Desired.SettingsV2?.SmartRelaySettings?.Mode);
            }
            else
            if ((version?.SupportsSmartLoadControl ?? false) && !version.IsEmsAny)
            {
                relayName = dto.Desired.SmartRelaySettings?.Name;
                installed = dto.Desired.SmartRelaySettings?.Installed;
                mode = Map(dto.Desired.SmartRelaySettings?.Mode);
            }
            else
            {
                relayName = dto.Desired.SettingsV2?.SmartRelaySettings?.Name;
                installed = dto.Desired.SettingsV2?.SmartRelaySettings?.Installed;
                mode = Map(dto.Desired.SettingsV2?.SmartRelaySettings?.Mode);
            }
            // A missing or unmapped mode defaults to Off.
            var defaultMode = mode ?? RelayMode.Off;

            // Only schedules that set a smart relay mode count. A missing SettingsV2 or a null
            // Schedules dictionary gives an empty set.
            var schedules =
                    dto.Desired.SettingsV2?.ScheduleSettings?.Schedules
                        ?.Where(x => x.Value != null)
                        .Where(x => CurrentOrFutureScheduleV2(x.Value, utcNow))
                        .Where(x => x.Value.DesiredScheduledSettings?.SmartRelaySettings?.Mode != null)
                        .Where(x =>  IsValidRecurringScheduleV2(x.Value) || IsValidUtcScheduleV2(x.Value))
                    ?? new Dictionary<string, ScheduleV2Dto>();

            var settingsReader = Readers.SettingsReaderProvider.Get(dto);
            var settings = settingsReader.GetSmartRelaySettings(UniveralSettingSource.Desired);

            // A null settings object from the reader leaves the relay disabled, with no nominated
            // relay and active-high set to false.
            var enabled = settings?.Enabled ?? false;
            var relayNameFinal = relayName ?? "Relay";

            // Any qualifying schedule forces Schedule mode, whatever mode is configured.
            var modeFinal = schedules.Any() ? RelayMode.Schedule : defaultMode;


            var schedulesMapped = schedules.Select(x => MapSmartRelaySchedule(x)).ToList();

            return new SmartRelayDto(relayNameFinal, modeFinal, schedulesMapped,
                installed ?? false,
                enabled,
                settings?.NominatedRelay,
                settings?.NominatedRelayStartsFromTwo ?? false,
                settings?.RelayActiveHigh ?? false
                );
        }

        /// <summary>
        /// Auto becomes SmartLoadControl. A null mode or any unlisted value yields null, which
        /// MapSmartRelay turns into Off.
        /// </summary>
        private static RelayMode? Map(SmartRelayMode? mode)
        {
            if (mode == null)
            {
                return null;
            }
            switch (mode)
            {
                case SmartRelayMode.Schedule: return RelayMode.Schedule;
                case SmartRelayMode.On: return RelayMode.On;
                case SmartRelayMode.Off: return RelayMode.Off;
                case SmartRelayMode.Auto: return RelayMode.SmartLoadControl;
                default: 
                    break;
            }
            return null;
        }

        private static RelayScheduleDto MapSmartRelaySchedule(KeyValuePair<string, ScheduleV2Dto> pair)
        {
            var schedule = pair.Value;
            var id = pair.Key;

            // DaysOfWeekActive is cast to ScheduleDays so that V2 schedules fit the same
            // RelayScheduleDto as the other schedules.
            return new RelayScheduleDto(id, (ScheduleDays?)schedule.DaysOfWeekActive, schedule.StartAtUtc, schedule.EndAtUtc, schedule.StartTimeOfDay, schedule.Duration);
        }

        /// <summary>
        /// Gives the override for one ESGen2 relay: Auto yields null, On yields true, and every
        /// other value, including null, yields false. Map then XORs a false override with
        /// BaseState, so the relay is reported On exactly when BaseState is true, while a null
        /// override always gives Off.
        /// </summary>
        private static bool? MapESGEN2RelayOverride(SmartRelayMode? smartRelayMode)
        {
            switch (smartRelayMode) {
                case SmartRelayMode.Auto:
                    {
                        return null;
                    }
                case SmartRelayMode.On:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
    }
}
