/*
 * Confirms whether operating envelopes that should already have taken effect were actually applied
 * or released on site devices, by checking device system-status telemetry from the current
 * minute's window, and saves an acknowledgment for each confirmed envelope.
 * CheckAndAcknowledgeEnvelopeActions fixes the current minute, fetches the due envelopes and
 * passes them to WorkoutAcknowledgementsForEnvelopes. That method groups envelopes by site, loads
 * device statuses once per site through GetSiteDeviceStatuses, and asks CheckSiteEnvelopeActions
 * about each envelope. CheckSiteEnvelopeActions picks whose statuses to inspect, and
 * CheckProductControlActions walks them in time order with either the start test or the finish
 * test. Both tests branch on the device software version: active schedules, power-limit alarm
 * errors, or a direct comparison of site limits with the envelope's limits.
 */
using Microsoft.Extensions.Logging;
using NodaTime;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Dashboard;
using Quanotia.Data;
using Quanotia.Data.Logging;
using Quanotia.Data.Models.OperatingEnvelope;
using Quanotia.Data.Repositories;
using Quanotia.Data.Services;
using Quanotia.Data.Utils;
using Quanotia.Extensions.Logging;
using Quanotia.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Quanotia.Services
{
    public class EnvelopeAcknowledgmentProcessor
    {
        private readonly ILoggerService loggerService;
        private readonly IClock clock;
        private readonly IOperatingEnvelopeRepository operatingEnvelopeRepository;
        private readonly IStorageRepositoryFactory storageRepositoryFactory;
        /// <summary>
        /// Passed with the current minute to the repository query that selects due envelopes; how
        /// it widens or narrows that selection is decided by the repository.
        /// </summary>
        private readonly TimeSpan gracePeriodForDeviceConfirmation;

        /// <summary>
        /// Every reference dependency is null-checked here so later methods can use them without
        /// checks; the grace period is stored as given.
        /// </summary>
        public EnvelopeAcknowledgmentProcessor(ILoggerService loggerService, IClock clock, IOperatingEnvelopeRepository operatingEnvelopeRepository, IStorageRepositoryFactory storageRepositoryFactory, TimeSpan gracePeriodForDeviceConfirmation)
        {
            this.loggerService = loggerService ?? throw new ArgumentNullException(nameof(loggerService));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.operatingEnvelopeRepository = operatingEnvelopeRepository ?? throw new ArgumentNullException(nameof(operatingEnvelopeRepository));
            this.storageRepositoryFactory = storageRepositoryFactory ?? throw new ArgumentNullException(nameof(storageRepositoryFactory));
            this.gracePeriodForDeviceConfirmation = gracePeriodForDeviceConfirmation;
        }

        /// <summary>
        /// Looks for OperatingEnvelopes that occured in the past and compares the commands issued to the telemetry
        /// from the inverters.
        /// Once an envelope has been confirmed as enacted, the acknowledgement is stored.
        /// </summary>
        /// <returns></returns>
        public async Task CheckAndAcknowledgeEnvelopeActions(Microsoft.Extensions.Logging.ILogger log)
        {
            // Started before the try so the finally block reports elapsed time on success and on
            // failure alike.
            var overallTime = Stopwatch.StartNew();
            try
            {
                log.LogDebug($"{nameof(CheckAndAcknowledgeEnvelopeActions)} starting.");

                var nowUtc = clock.GetCurrentInstant().ToDateTimeUtc();
                // Truncates to the whole minute, e.g. 10:17:42.5 becomes 10:17:00, so the envelope
                // query, the telemetry window and every time comparison share one reference point.
                var currentMinuteUtc = new DateTime(nowUtc.Year, nowUtc.Month, nowUtc.Day, nowUtc.Hour, nowUtc.Minute, 0, DateTimeKind.Utc);

                List<OperatingEnvelopeForStatusReporting> envelopes = await operatingEnvelopeRepository.GetEnvelopesThatShouldHaveBeenActionedAsync(currentMinuteUtc, gracePeriodForDeviceConfirmation).ConfigureAwait(false);
                List<OperatingEnvelopeAcknowledgment> completedActions = await WorkoutAcknowledgementsForEnvelopes(envelopes, currentMinuteUtc).ConfigureAwait(false);
                // Only confirmed acknowledgments are saved; the list may be empty when nothing was
                // confirmed.
                await operatingEnvelopeRepository.SaveEnvelopeAcknowledgments(completedActions).ConfigureAwait(false);
                // Counts envelopes examined, not envelopes confirmed.
                loggerService.TrackMetric($"{nameof(CheckAndAcknowledgeEnvelopeActions)}: Envelopes checked", envelopes.Count);
                log.LogDebug($"{nameof(CheckAndAcknowledgeEnvelopeActions)} completed successfully.");
            }
            catch (Exception ex)
            {
                // Any failure in the fetch, evaluation or save is logged and tracked but not
                // rethrown, so the caller always sees the task complete.
                log.LogCritical(ex, $"{nameof(CheckAndAcknowledgeEnvelopeActions)} failed to get required base details.");
                loggerService.TrackException(ex);
            }
            finally
            {
                overallTime.Stop();
                loggerService.TrackMetric($"{nameof(CheckAndAcknowledgeEnvelopeActions)}: Process Time (ms)", overallTime.ElapsedMilliseconds);
            }
        }

        internal async Task<List<OperatingEnvelopeAcknowledgment>> WorkoutAcknowledgementsForEnvelopes(List<OperatingEnvelopeForStatusReporting> envelopes, DateTime currentMinuteUtc)
        {
            // The telemetry window used for every device is currentMinuteEpoch - 60 up to
            // currentMinuteEpoch, in the units ToEpoch returns.
            long currentMinuteEpoch = DateTimeHelper.ToEpoch(currentMinuteUtc);

            // Site ids come from the envelopes themselves, so every site visited has at least one
            // envelope and First below cannot fail on an empty sequence.
            var publicSiteIds = envelopes.Select(c => c.PublicSiteId).Distinct();
            var confirmedControls = new List<OperatingEnvelopeAcknowledgment>();

            foreach (var publicSiteId in publicSiteIds)
            {
                try
                {
                    // Sorting by start then end makes each site's envelopes evaluated in
                    // chronological order; the query is deferred and re-evaluated each time it is
                    // enumerated.
                    var siteActions = envelopes.Where(c => c.PublicSiteId == publicSiteId).OrderBy(e => e.StartAtUtc).ThenBy(e => e.EndAtUtc);
                    // The device list comes from the earliest envelope of the site, and the
                    // fetched statuses are reused for all of that site's envelopes.
                    var siteDevices = await GetSiteDeviceStatuses(publicSiteId, siteActions.First().SiteDevices, currentMinuteEpoch).ConfigureAwait(false);

                    foreach (var action in siteActions)
                    {
                        try
                        {
                            var ack = CheckSiteEnvelopeActions(currentMinuteUtc, action, siteDevices, siteActions);
                            // The null-conditional drops a null result; an acknowledgment is kept
                            // only when it carries a start or a finish time.
                            if (ack?.StartConfirmedUtc != null || ack?.FinishConfirmedUtc != null)
                            {
                                confirmedControls.Add(ack);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one envelope is tracked with its EventId and the loop
                            // carries on with the site's next envelope.
                            loggerService.TrackException(ex, new LogProperties { ProductId = action.EventId }.AsDictionary());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while fetching statuses or preparing the site skips every envelope
                    // of that site but not other sites.
                    loggerService.TrackException(ex, new LogProperties { PublicSiteId = publicSiteId }.AsDictionary());
                }
            }

            return confirmedControls;
        }

        /// <summary>
        /// Returns one entry per device, in device order, each holding that device's statuses from
        /// the window; the Quanotia storage repository is queried first and the Azure one only when
        /// it returns nothing, so an entry may still hold an empty list.
        /// </summary>
        internal async Task<List<BaseDeviceWithStatuses>> GetSiteDeviceStatuses(string publicSiteId, List<BaseAboutDeviceLite> siteDevices, long currentMinuteEpoch)
        {
            var deviceStatuses = new List<BaseDeviceWithStatuses>();

            foreach (var device in siteDevices)
            {
                var deviceSystemStatuses = await storageRepositoryFactory.GetStorageRepository(CloudPlatformType.Quanotia)
                    .GetSystemStatusWithTelemetryInRangeAsync(device.SerialNumber, currentMinuteEpoch - 60, currentMinuteEpoch).ConfigureAwait(false);
                if (deviceSystemStatuses.Count <= 0)
                {
                    deviceSystemStatuses = await storageRepositoryFactory.GetStorageRepository(CloudPlatformType.Azure)
                    .GetSystemStatusWithTelemetryInRangeAsync(device.SerialNumber, currentMinuteEpoch - 60, currentMinuteEpoch).ConfigureAwait(false);
                }

                deviceStatuses.Add(new BaseDeviceWithStatuses(device, deviceSystemStatuses));
            }

            return deviceStatuses;
        }

        internal OperatingEnvelopeAcknowledgment CheckSiteEnvelopeActions(DateTime currentMinuteUtc, OperatingEnvelopeForStatusReporting envelope, List<BaseDeviceWithStatuses> productSystemStatuses, IEnumerable<OperatingEnvelopeForStatusReporting> otherSiteEnvelopes)
        {
            // Whether the envelope is tested for its start or its finish depends only on whether a
            // start has already been reported.
            var lookingForStartAction = false;
            OperatingEnvelopeAcknowledgment lastControlStatus = null;

            if (envelope.ReportedStartUtc == null)
            {
                lookingForStartAction = true;
            }

            // With exactly one device its statuses are used directly, whatever its phase role.
            if (productSystemStatuses.Count == 1)
            {
                return CheckProductControlActions(currentMinuteUtc, envelope, productSystemStatuses.First().Statuses, lookingForStartAction);
            }
            else
            {
                // With zero or several devices the phases of all devices are visited; an empty
                // device list yields no phases and ends at the final null.
                var devicePhases = productSystemStatuses.Select(p => p.BaseAboutDevice.Phase);
                foreach (Phase phase in devicePhases)
                {
                    var coordinators = productSystemStatuses.Where(p => p.BaseAboutDevice.Phase == phase && p.BaseAboutDevice.PhaseRole == PhaseRole.Coordinator);
                    // A phase with exactly one coordinator is judged by that coordinator's
                    // statuses alone.
                    if (coordinators.Count() == 1)
                    {
                        lastControlStatus = CheckProductControlActions(currentMinuteUtc, envelope, coordinators.First().Statuses, lookingForStartAction);
                    }
                    else
                    {
                        // Otherwise every device on the site is checked and the first confirmation
                        // wins; e.g. a phase with two coordinators, or none, falls back to all
                        // devices.
                        loggerService.Warning("Site with device {SerialNumber} does not have exactly one coordinator", new CommonLoggingProperties { ProductSerialNo = productSystemStatuses.FirstOrDefault()?.BaseAboutDevice?.SerialNumber });
                        foreach (BaseDeviceWithStatuses product in productSystemStatuses)
                        {
                            lastControlStatus = CheckProductControlActions(currentMinuteUtc, envelope, product.Statuses, lookingForStartAction);
                            if (lastControlStatus != null)
                            {
                                return lastControlStatus;
                            }
                        }
                    }
                    // If a confirmation is found break out so others can be found.
                    if (lastControlStatus != null)
                    {
                        return lastControlStatus;
                    }
                }

                // No device confirmed the envelope on any phase.
                return null;
            }
        }


        /// <summary>
        /// Checks the system status for the period over the control to see if the control operation was performed.
        /// Assumes the systemstatuses are sorted by timestamp ascending.
        /// </summary>
        /// <returns></returns>
        internal OperatingEnvelopeAcknowledgment CheckProductControlActions(DateTime currentMinuteUtc, OperatingEnvelopeForStatusReporting envelope, List<SystemStatusWithTelemetry> systemStatuses, bool lookingForStartAction)
        {
            // Statuses are sorted by date here, so the earliest confirming status decides the
            // result; an empty list returns null.
            DateTime? inverterTime = null;

            foreach (SystemStatusWithTelemetry status in systemStatuses.OrderBy(s => s.SystemStatus.Date))
            {
                if (lookingForStartAction)
                {
                    inverterTime = ControlStartedOnInverterTime(currentMinuteUtc, envelope, status);
                    if (inverterTime != null)
                    {
                        // The acknowledgment holds only a start time; a finish is confirmed on a
                        // later run once a start has been reported.
                        return new OperatingEnvelopeAcknowledgment { EventId = envelope.EventId, StartConfirmedUtc = inverterTime };
                    }
                }
                else
                {
                    inverterTime = ControlCompletedOnInverterTime(currentMinuteUtc, envelope, status);
                    if (inverterTime != null)
                    {
                        return new OperatingEnvelopeAcknowledgment { EventId = envelope.EventId, FinishConfirmedUtc = inverterTime };
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// If the limits checked represent the desired starting state of the inverter, then the state of the inverter has been changed.
        /// Note: The s.LatestUtc is not going to equate to the exact time an issue started, but rather the last time it was observed.
        /// </summary>
        internal static DateTime? ControlStartedOnInverterTime(DateTime currentMinuteUtc, OperatingEnvelopeForStatusReporting envelope, SystemStatusWithTelemetry status)
        {
            // The software version is read from OuijaBoard when present and decides which of three
            // checks applies, in this order of priority.
            RossVersion rossVersion = new RossVersion(status.SystemStatus.OuijaBoard?.SoftwareVersion);
            DateTime fiveMinBeforeUtc = currentMinuteUtc.AddMinutes(-5);
            if (rossVersion.SupportsEmsSchedules)
            {
                // Schedule path: the start is confirmed when the device lists the cleaned event id
                // among its active schedules.
                if (status.RossTelemetry.RossDeviceTelemetry?.Schedules?.Active != null && status.RossTelemetry.RossDeviceTelemetry.Schedules.Active.ContainsKey(SiteConstraintHelper.CleanScheduleId(envelope.EventId)))
                {
                    // The envelope's own start time is reported only when it is after publication
                    // and within the last five minutes; e.g. with the current minute 10:17 and
                    // publication at 10:00, a start of 10:15 is used, while a start of 10:05 is
                    // before 10:12 and the telemetry processing time is used instead.
                    if (envelope.StartAtUtc > envelope.PublishedTimeUtc && envelope.StartAtUtc > fiveMinBeforeUtc && envelope.StartAtUtc <= currentMinuteUtc)
                    {
                        return envelope.StartAtUtc;
                    }
                    else
                    {
                        return status.RossTelemetry.TimestampProcessedUtc;
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (rossVersion.IsRoss && rossVersion.SupportsNetworkLimits)
            {
                // Network-limits path: the start is confirmed by an active power limit alarm whose
                // description equals the event id; a missing error list or no match gives null.
                Error issue = status.SystemStatus.SystemStatusErrors?.FirstOrDefault(e => e.ErrorCode == StatusAlarmType.ActivePowerLimitAlarmType && e.Description == envelope.EventId);
                return issue?.LatestUtc;
            }

            // Else assume legacy behaviour and compare operating envelopes with the network side settings.
            bool newExportCorrect = true;
            bool newGenerationCorrect = true;
            bool newChargeCorrect = true;
            bool newDischargeCorrect = true;
            bool newLoadLimitCorrect = true;

            // For all instances if a field doesn't exist or is empty treat it as matching.
            if (envelope.MaxExportPowerW != null)
            {
                // Only limits the envelope sets are compared; a missing SiteLimits makes the left
                // side null, which never equals a set envelope value, so the check fails.
                if (status.SystemStatus.SiteLimits?.SoftExportLimit == envelope.MaxExportPowerW)
                {
                    newExportCorrect = true;
                }
                else
                {
                    newExportCorrect = false;
                }
            }

            if (envelope.MaxGenerationPowerVA != null)
            {
                // Generation is compared with the value GetFunctionalGenerationLimitVA derives,
                // not a raw stored field.
                if (status.SystemStatus.SiteLimits?.GetFunctionalGenerationLimitVA() == envelope.MaxGenerationPowerVA)
                {
                    newGenerationCorrect = true;
                }
                else
                {
                    newGenerationCorrect = false;
                }
            }

            if (envelope.MaxChargePowerW != null)
            {
                if (status.SystemStatus.SiteLimits?.MaxBatteryChargeW == envelope.MaxChargePowerW)
                {
                    newChargeCorrect = true;
                }
                else
                {
                    newChargeCorrect = false;
                }
            }

            if (envelope.MaxDischargePowerW != null)
            {
                if (status.SystemStatus.SiteLimits?.MaxBatteryDischargeW == envelope.MaxDischargePowerW)
                {
                    newDischargeCorrect = true;
                }
                else
                {
                    newDischargeCorrect = false;
                }
            }

            // An envelope with no limits set passes every check, so the first status examined
            // confirms it.
            if (newExportCorrect && newGenerationCorrect && newChargeCorrect && newDischargeCorrect && newLoadLimitCorrect)
            {
                if (envelope.StartAtUtc > envelope.PublishedTimeUtc && envelope.StartAtUtc > fiveMinBeforeUtc && envelope.StartAtUtc <= currentMinuteUtc)
                {
                    return envelope.StartAtUtc;
                }
                else
                {
                    // Outside the five-minute window the status date is used, unlike the schedule
                    // path, which uses the telemetry processing time.
                    return status.SystemStatus.Date;
                }
            }

            return null;
        }

        /// <summary>
        /// If the limits checked represent the desired final state of the inverter, then the new state of the inverter has been realized.
        /// </summary>
        internal static DateTime? ControlCompletedOnInverterTime(DateTime currentMinuteUtc, OperatingEnvelopeForStatusReporting envelope, SystemStatusWithTelemetry status)
        {
            RossVersion rossVersion = new RossVersion(status.SystemStatus.OuijaBoard?.SoftwareVersion);
            DateTime fiveMinBeforeUtc = currentMinuteUtc.AddMinutes(-5);
            if (rossVersion.SupportsEmsSchedules)
            {
                // Finish test, schedule path: a schedule still listed as active means the envelope
                // has not finished, and its absence from a status is enough to confirm the finish.
                if (status.RossTelemetry.RossDeviceTelemetry?.Schedules?.Active != null && status.RossTelemetry.RossDeviceTelemetry.Schedules.Active.ContainsKey(SiteConstraintHelper.CleanScheduleId(envelope.EventId)))
                {
                    return null;
                }
                else 
                {
                    // Uses ReportedFinishUtc rather than a planned time; if it is null every
                    // lifted comparison is false and the telemetry processing time is returned.
                    if (envelope.ReportedFinishUtc > envelope.PublishedTimeUtc && envelope.ReportedFinishUtc > fiveMinBeforeUtc && envelope.ReportedFinishUtc <= currentMinuteUtc)
                    {
                        return envelope.ReportedFinishUtc;
                    }
                    else
                    {
                        return status.RossTelemetry.TimestampProcessedUtc;
                    }

                }
            }
            else if (rossVersion.IsRoss && rossVersion.SupportsNetworkLimits)
            {
                // Network-limits path: the finish is confirmed by the cleared power limit alarm
                // carrying the event id.
                Error issue = status.SystemStatus.SystemStatusErrors?.FirstOrDefault(e => e.ErrorCode == StatusAlarmType.ActivePowerLimitClearedAlarmType && e.Description == envelope.EventId);
                return issue?.LatestUtc;
            }

            // Else assume legacy behaviour and compare operating envelopes with the network side settings.
            bool newExportCorrect = true;
            bool newGenerationCorrect = true;
            bool newChargeCorrect = true;
            bool newDischargeCorrect = true;
            bool newLoadLimitCorrect = true;

            if (envelope.MaxExportPowerW != null)
            {
                // The finish check is the inverse of the start check: a limit counts as finished
                // once the device value no longer equals the envelope value. Here export is
                // compared with the soft export limit, as in the start check.
                if (status.SystemStatus.SiteLimits?.SoftExportLimit != envelope.MaxExportPowerW)
                {
                    newExportCorrect = true;
                }
                else
                {
                    newExportCorrect = false;
                }
            }

            if (envelope.MaxGenerationPowerVA != null)
            {
                // A missing SiteLimits yields null, which differs from a set envelope value, so
                // that limit counts as finished; e.g. envelope generation 5000 VA with the device
                // still at 5000 is not finished, at 10000 it is.
                if (status.SystemStatus.SiteLimits?.GetFunctionalGenerationLimitVA() != envelope.MaxGenerationPowerVA)
                {
                    newGenerationCorrect = true;
                }
                else
                {
                    newGenerationCorrect = false;
                }
            }

            if (envelope.MaxChargePowerW != null)
            {
                if (status.SystemStatus.SiteLimits?.MaxBatteryChargeW != envelope.MaxChargePowerW)
                {
                    newChargeCorrect = true;
                }
                else
                {
                    newChargeCorrect = false;
                }
            }

            if (envelope.MaxDischargePowerW != null)
            {
                if (status.SystemStatus.SiteLimits?.MaxBatteryDischargeW != envelope.MaxDischargePowerW)
                {
                    newDischargeCorrect = true;
                }
                else
                {
                    newDischargeCorrect = false;
                }
            }

            // Every limit the envelope sets must differ from the device value; with no limits set
            // this passes on the first status.
            if (newExportCorrect && newGenerationCorrect && newChargeCorrect && newDischargeCorrect && newLoadLimitCorrect)
            {
                // Same five-minute window test as the start check, applied to the reported finish
                // time, with the status date as fallback.
                if (envelope.ReportedFinishUtc > envelope.PublishedTimeUtc && envelope.ReportedFinishUtc > fiveMinBeforeUtc && envelope.ReportedFinishUtc <= currentMinuteUtc)
                {
                    return envelope.ReportedFinishUtc;
                }
                else
                {
                    return status.SystemStatus.Date;
                }
            }

            return null;
        }
    }
}
