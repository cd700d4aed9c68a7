/*
 * Runs a meter check on an inverter site as a series of timed power steps, each judged by whether
 * measured grid power moves past a target. StartNewRunTrusted checks that the inverter is ready
 * and picks import or export from battery state of charge. It then sends a meter-check mode
 * schedule and the first step's power schedule, and stores the run. Each call to
 * ProcessWaitingMeterCheckSteps then reviews every run due for its next step: it reads telemetry
 * for the current step, records a pass or fail, and either rolls the schedules to a new ramp step
 * or, once end conditions hold, adds an AC-coupled phase, saves results and closes the schedules.
 * All per-run state lives on the MeterCheckRun object, which is written back after each review.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NodaTime;
using NodaTime.Serialization.JsonNet;
using Quanotia.Contracts;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Api.Settings.Builders;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.Bluetooth.MeterTest;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Data;
using Quanotia.Data.Repositories;
using Quanotia.Data.Services;
using Quanotia.Extensions;
using Quanotia.Extensions.Logging;
using Quanotia.Public.Api;
using Quanotia.Public.Api.Schedule;
using Quanotia.Services;
using Quanotia.Units;
using Quanotia.Data.Models.OperatingEnvelope;

namespace Quanotia.MeterCheck
{
    /// <summary>
    /// Keeps no per-run data of its own: every value that must survive between reviews is read from
    /// or written to the MeterCheckRun passed in, so one instance can handle many runs in turn.
    /// </summary>
    public class MeterCheckProcessor
    {
        private readonly ILoggerService logger;
        private readonly IClock clock;
        private readonly ISpecificationRepository specificationRepository;
        private readonly IDeviceSettingsService deviceSettingsService;
        private readonly IMeterCheckRepository meterCheckRepository;
        /// <summary>
        /// Telemetry is read from this repository first; the Tuya repository below is consulted
        /// only when this one returns no statuses for the step window.
        /// </summary>
        private readonly IStorageRepository azureStorageRepository;
        private readonly IStorageRepository tuyaStorageRepository;
        private readonly ISiteRepository siteRepository;
        private readonly IOperatingEnvelopeRepository operatingEnvelopeRepository;
        private readonly IProductDbRepository productDbRepository;
        /// <summary>
        /// Creates, shortens and ends the power schedules that drive each step; every call is made
        /// on behalf of the run's requesting user.
        /// </summary>
        private readonly IScheduleRepository scheduleRepository;

        public MeterCheckProcessor(
            ILoggerService logger,
            IClock clock,
            ISpecificationRepository specificationRepository,
            IDeviceSettingsService deviceSettingsService,
            IMeterCheckRepository meterCheckRepository,
            IStorageRepositoryFactory storageRepositoryFactory,
            ISiteRepository siteRepository,
            IOperatingEnvelopeRepository operatingEnvelopeRepository,
            IProductDbRepository productDbRepository,
            IScheduleRepository scheduleRepository
        )
        {
            // Each dependency is checked before any field is assigned, so a half-built processor
            // is never returned.
            if ( logger == null ) throw new ArgumentNullException(nameof(logger));
            if ( clock == null ) throw new ArgumentNullException(nameof(clock));
            if ( deviceSettingsService == null ) throw new ArgumentNullException(nameof(deviceSettingsService));
            if ( specificationRepository == null ) throw new ArgumentNullException(nameof(specificationRepository));
            if ( meterCheckRepository == null ) throw new ArgumentNullException(nameof(meterCheckRepository));
            // Both storage repositories come from the one factory; if it returns null for either
            // platform, construction fails with an ArgumentNullException that names the factory.
            azureStorageRepository = storageRepositoryFactory.GetStorageRepository(CloudPlatformType.Azure) ?? throw new ArgumentNullException(nameof(storageRepositoryFactory));
            tuyaStorageRepository = storageRepositoryFactory.GetStorageRepository(CloudPlatformType.Tuya) ?? throw new ArgumentNullException(nameof(storageRepositoryFactory));
            if ( siteRepository == null ) throw new ArgumentNullException(nameof(siteRepository));
            if ( operatingEnvelopeRepository == null ) throw new ArgumentNullException(nameof(operatingEnvelopeRepository));
            if ( productDbRepository == null ) throw new ArgumentNullException(nameof(productDbRepository));
            if ( scheduleRepository == null ) throw new ArgumentNullException(nameof(scheduleRepository));

            this.logger = logger;
            this.clock = clock;
            this.specificationRepository = specificationRepository;
            this.deviceSettingsService = deviceSettingsService;
            this.meterCheckRepository = meterCheckRepository;
            this.siteRepository = siteRepository;
            this.operatingEnvelopeRepository = operatingEnvelopeRepository;
            this.productDbRepository = productDbRepository;
            this.scheduleRepository = scheduleRepository;
        }

        /// <summary>
        /// Returns the stored run's id. The run is created, its mode chosen, its schedules sent and
        /// only then written to the repository, so a failure in scheduling leaves no stored run.
        /// </summary>
        public async Task<long> StartNewRunTrusted(string userId, string serialNumber)
        {
            try
            {
                // Created as Queued with id 0 and two newly generated GUID strings among its
                // identifiers; the start time set here is replaced below once the mode and
                // settings are known.
                var mcRun = new MeterCheckRun(
                    0,
                    serialNumber,
                    MeterTestStateEnum.Queued,
                    GetNextSecondUtc(),
                    null,
                    null,
                    null,
                    null,
                    null,
                    0,
                    null,
                    null,
                    null,
                    Guid.NewGuid().ToString(),
                    Guid.NewGuid().ToString(),
                    null,
                    null,
                    userId);

                // Settings are read once and shared by the estimate and the schedule setup below,
                // so both see the same step periods.
                var settings = await this.meterCheckRepository.GetSettings().ConfigureAwait(false);
                // Throws when CheckForInverterIssues finds a blocking problem; that exception is
                // caught below and replaced.
                await DetermineInverterWorkMode(mcRun).ConfigureAwait(false);
                // A run still marked "NoMode" after mode detection is stored as a lockout with a
                // zero-length duration, and no schedules are sent for it.
                if (mcRun.PowerMode == "NoMode")
                {
                    mcRun.State = MeterTestStateEnum.ELockout;
                    mcRun.StartTimeUtc = this.GetNextSecondUtc();
                    mcRun.EndTimeUtc = mcRun.StartTimeUtc;
                    return await this.meterCheckRepository.AddNewMeterCheckRun(mcRun).ConfigureAwait(false);
                }

                // Start is the next whole second plus StepStartDelaySec, e.g. a clock at
                // 10:00:00.4 with a 30 s delay gives 10:00:31.
                mcRun.StartTimeUtc = GetNextSecondUtc().AddSeconds(settings.StepStartDelaySec);
                // Must run before AddCheckModeAndWarmupSchedules, which throws if
                // EstimatedRunTimeSec is still null and uses it to size the mode schedule.
                this.UpdateEstimatedRunTime(settings, mcRun);

                await AddCheckModeAndWarmupSchedules(settings, mcRun).ConfigureAwait(false);
                return await this.meterCheckRepository.AddNewMeterCheckRun(mcRun).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.TrackException(ex);
                // The detail is only in the logged exception; the thrown exception carries just
                // the serial number and no inner exception.
                throw new Exception("Error starting meter check for " + serialNumber);
            }
        }

        public async Task ProcessWaitingMeterCheckSteps()
        {
            // The cutoff is the current time truncated to the whole second: 10:00:05.7 becomes
            // 10:00:06 and then 10:00:05.
            var mcRuns = await meterCheckRepository.GetRunsReadyForNextStep(this.GetNextSecondUtc().AddSeconds(-1)).ConfigureAwait(false);
            foreach (var mcRun in mcRuns)
            {
                if (mcRun is null)
                    continue;

                // Runs are reviewed one at a time; each review catches step errors itself and
                // saves its run, so one faulty run does not stop the others.
                await ReviewPreviousStepAndMoveOnToNext(mcRun).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Check that inverter is online, and no stopper errors preventing a meter check from proceeding
        /// </summary>
        /// <param name="ss">reported inverter telemetry</param>
        /// <param name="dt">device twin</param>
        /// <param name="currentTimeUtc">current time utc, required to determine if heartbeat is current</param>
        /// <param name="onlyShowStoppers">set to false to check for non-blocking errors too</param>
        /// <returns>error code if any issues are found that would prevent a meter check from proceeding successfully</returns>
        public static MeterTestErrorCode? CheckForInverterIssues(SystemStatus ss, DeviceTwinDiagDto dt, DateTime currentTimeUtc, bool onlyShowStoppers)
        {
            // A status older than two minutes counts as offline, e.g. at 12:00:00 a status dated
            // 11:57:59 returns NoCloudCommunication. Checks run in order and only the first
            // failing one is reported.
            if (ss == null || dt == null || ss.Date < currentTimeUtc.AddMinutes(-2) || (!ss.ConnectionStatus.IsLANAccessable && !ss.ConnectionStatus.IsWIFIAccessable))
                return MeterTestErrorCode.NoCloudCommunication;
            // Comparing against true makes a missing board or an unknown flag count as a failure.
            if (ss.OuijaBoard?.InverterComms != true)
                return MeterTestErrorCode.NoInverterCommunication;
            if (ss.OuijaBoard?.BMSComms != true)
                return MeterTestErrorCode.NoBmsCommunication;
            if (ss.OuijaBoard?.CTComms != true)
                return MeterTestErrorCode.NoCtCommunication;
            if (ss.Grid?.P == null)
                return MeterTestErrorCode.NoGridConnection;
            // Solar above 100 W is only reported when non-blocking checks are asked for; mode
            // detection passes true, so it never sees this code.
            if (!onlyShowStoppers && ss.PV?.P > 100)
                return MeterTestErrorCode.NeedsNoSolarQuanotia;
            var deviceTwin = dt.DeviceTwin.Desired.ToObject<SettingsV2Desired>();
            // Falls back to 5/100 = 0.05 when the settings, the key or a decimal value are
            // missing; a value held as any other type also gives 0.05.
            var minSoC = deviceTwin?.BatteryManagerSettings?.FirstOrDefault(x => x.Key == "ModuleRatedMinSOC")
                .Value as decimal? ?? 5 / 100M;
            // The converted SoC is compared directly with minSoC, with no scaling between the two.
            if (ss.Battery?.SoC == null || Convert.ToDecimal(ss.Battery.SoC) < minSoC)
                return MeterTestErrorCode.BatteriesNotReady;
            return null;
        }

        /// <summary>
        /// Sends the device two schedules: a mode schedule covering the whole estimated test, and
        /// the first power step. Ross devices also get an operating envelope over the same window.
        /// </summary>
        internal async Task AddCheckModeAndWarmupSchedules(MeterCheckSettings settings, MeterCheckRun mcRun)
        {
            // EstimatedRunTimeSec sizes the mode schedule, so UpdateEstimatedRunTime must have run
            // first.
            if (mcRun.EstimatedRunTimeSec == null)
            {
                throw new NullReferenceException(nameof(mcRun.EstimatedRunTimeSec));
            }

            // schedule time constants - buffer duration should only be between schedules
            var stepDuration = TimeSpan.FromSeconds(settings.InitialStepPeriodSec); // how long is the initial inverter power mode step
            // The schedule is longer than the step so it overlaps the next one, e.g. 60 s step
            // plus 30 s buffer gives a 90 s schedule.
            var bufferedDuration = stepDuration + TimeSpan.FromSeconds(settings.TestBufferPeriodSec); // how long is the initial inverter power mode step with buffer added

            // step schedule setup
            mcRun.StepScheduleId = Guid.NewGuid().ToString();
            // Step 0 starts when the run starts; its window end is what GetStepZeroResults waits
            // on.
            mcRun.StepStartUtc = mcRun.StartTimeUtc;
            mcRun.StepEndUtc = mcRun.StepStartUtc + stepDuration;

            // prepare step and test schedule details
            var maxTestPowerW = Math.Min(5000, (settings.MaxNumberOfRamps + 1) * settings.StepPowerRateW); // power calc is to attempt to finish before 5k AC export limits
            // The mode schedule spans the estimated run plus one buffer period.
            var testDuration = TimeSpan.FromSeconds(((int)mcRun.EstimatedRunTimeSec) + settings.TestBufferPeriodSec);

            // announce mode and meter check intent
            var deviceInfo = await specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(mcRun.SerialNumber).ConfigureAwait(false);
            // The provider chooses a builder for this device; the type of builder chosen also
            // decides below whether an envelope is created.
            var builder = SettingsBuilderProvider.Get(deviceInfo, clock);
            // The mode schedule uses the run's RunModeScheduleId, which CloseOutRunSchedulesAsync
            // later ends and which also names the Ross envelope.
            builder.AddMeterCheckModeSchedule(mcRun.RunModeScheduleId, mcRun.StartTimeUtc, testDuration, new Watt(maxTestPowerW));

            // Only the first item of the patch tuple is sent as the JSON patch.
            await deviceSettingsService.UpdateDesiredDeviceSettingsFromJsonPatchTrustedAsync(mcRun.SerialNumber, builder.ToPatchString().Item1, null, true).ConfigureAwait(false);

            // create the first schedule - for step 0
            var schedule = new CreateScheduleRequestBySerialNumberDto(
                serialNumber: mcRun.SerialNumber,
                userNotes: null, 
                startTimeUtc: mcRun.StartTimeUtc,
                duration: bufferedDuration,
                desiredMode: new QuanotiaPowerModeDto(mcRun.GetInverterPowerModePublic(), settings.InitialPowerRateW)
            );

            // The step 0 schedule runs in the run's chosen mode at InitialPowerRateW.
            var scheduleId = await scheduleRepository.CreateScheduleBySerialNumberAsync(mcRun.RequestedByUserId, schedule).ConfigureAwait(false);

            // Replaces the GUID assigned above with the id the schedule repository returned, which
            // RollSchedulesAsync later shortens.
            mcRun.StepScheduleId = scheduleId.ToString();
            // Ross devices also get an operating envelope with the same id as the mode schedule,
            // covering the same test window, with all four limits set to maxTestPowerW.
            if (builder is RossSettingsBuilder)
            {
                var publicSiteId = await this.siteRepository.GetPublicSiteIdAsync(mcRun.RequestedByUserId, mcRun.SerialNumber, default).ConfigureAwait(false);

                var lockEnvelopeId = mcRun.RunModeScheduleId;
                var lockEnvelopeSiteId = publicSiteId;
                var lockEnvelopeRevision = string.Empty;
                var lockEnvelopeStartTime = mcRun.StartTimeUtc;
                var lockEnvelopeEndTime = mcRun.StartTimeUtc + testDuration;
                var lockEnvelopeChargeGridLimit = maxTestPowerW;
                var lockEnvelopeChargePVLimit = maxTestPowerW;
                var lockEnvelopeDischargeGridLimit = maxTestPowerW;
                var lockEnvelopeDischargeLoadLimit = maxTestPowerW;
                int? lockEnvelopeClientIdle = null;

                var operatingEnvelope = new CreateOperatingEnvelopeDto(lockEnvelopeId, lockEnvelopeSiteId, lockEnvelopeRevision, lockEnvelopeStartTime, lockEnvelopeEndTime, lockEnvelopeChargeGridLimit, lockEnvelopeChargePVLimit, lockEnvelopeDischargeGridLimit, lockEnvelopeDischargeLoadLimit, lockEnvelopeClientIdle);
                // Sent as a one-item list.
                await this.operatingEnvelopeRepository.CreateOperatingEnvelopesAsync(mcRun.RequestedByUserId
                    , new[] { operatingEnvelope }.ToList()
                    , true).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Called once per due run. It either waits, finishes the run, or advances it one step, and
        /// on any error marks the current step faulted and moves on so the run cannot stay stuck on
        /// one step.
        /// </summary>
        internal async Task ReviewPreviousStepAndMoveOnToNext(MeterCheckRun mcRun)
        {
            // This read sits outside the try below, so a failure here reaches
            // ProcessWaitingMeterCheckSteps instead of faulting a step.
            var settings = await meterCheckRepository.GetSettings().ConfigureAwait(false);

            try
            {
                var stepEndState = await CheckResultsOfPreviousStep(settings, mcRun).ConfigureAwait(false);
                // Returning here also skips the save below; the checks that return an incomplete
                // step leave the run unchanged.
                if (!stepEndState.StepComplete) return;

                // An end time is set only by CheckResultsOfPreviousStep (hard cap, cancel or end
                // conditions), so it marks the run as finished.
                if (mcRun.EndTimeUtc != null)
                {
                    // The AC-coupled phase must be added before saving, because
                    // SaveMeterCheckResults serialises every phase result on the run.
                    await AcCoupledCheck(settings, mcRun).ConfigureAwait(false);

                    await this.SaveMeterCheckResults(mcRun).ConfigureAwait(false);
                    await this.CloseOutRunSchedulesAsync(mcRun).ConfigureAwait(false);
                }
                else
                {
                    await RollSchedulesToNextStep(settings, mcRun, stepEndState).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                logger.TrackException(ex);

                // if a step fails then we need to mark as test as complete to avoid stuck runs, mark the step as a fail
                var stepResult = mcRun.GetStepResults().FirstOrDefault(r => r.Phase == '1' && r.Step == mcRun.CurrentStep && r.StepState == MeterTestStateEnum.Running);
                if ( stepResult != null )
                    {
                    stepResult.StepState = MeterTestStateEnum.Faulted;
                    stepResult.StepPassed = false;
                    stepResult.StepIssue = MeterCheckIssue.Unknown;
                }
                else
                {
                    stepResult = new(phase: '1', step: mcRun.CurrentStep, stepState: MeterTestStateEnum.Faulted, priorInverterP: 0, priorGridP: 0, gridActual: 0, stepPassed: false, stepIssue: MeterCheckIssue.Unknown);
                    mcRun.AddStepResult(stepResult);
                }

                // Moving the step on means repeated errors still reach the hard cap in
                // CheckResultsOfPreviousStep, e.g. with MaxNumberOfRamps 5 the run is faulted once
                // CurrentStep passes 7.
                mcRun.CurrentStep++;
                // Clearing the id means neither RollSchedulesAsync nor CloseOutRunSchedulesAsync
                // will shorten that schedule later.
                mcRun.StepScheduleId = null; // we can not close this as it's meant to still be current...
                mcRun.StepStartUtc = mcRun.StepStartUtc ?? GetNextSecondUtc();
                // Gives the next review a deadline StepDelaySec after now.
                mcRun.StepEndUtc = GetNextSecondUtc().AddSeconds(settings.StepDelaySec);
            }

            try
            {
                // A failed save is only logged, so the changes made in this review are not stored.
                await this.meterCheckRepository.UpdateMeterCheckRun(mcRun).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.TrackException(ex);
            }
        }

        /// <summary>
        /// Decides whether the current step is finished. It ends the run on the hard cap or on
        /// cancellation, otherwise reads the step's telemetry and judges step 0 or a ramp step.
        /// After a finished ramp step it checks the end conditions.
        /// </summary>
        internal async Task<MeterCheckStepEndState> CheckResultsOfPreviousStep(MeterCheckSettings settings, MeterCheckRun mcRun)
        {
            // The check time comes from the injected clock; the telemetry range end below uses
            // DateTime.UtcNow instead.
            DateTime checkTime = clock.GetCurrentInstant().ToDateTimeUtc();

            // hard cap the number of ramps based on max number of ramps plus the number of checks at either end
            if (mcRun.CurrentStep > settings.MaxNumberOfRamps + 2)
            {
                mcRun.State = MeterTestStateEnum.Faulted;
                mcRun.EndTimeUtc = checkTime;
                return new(stepComplete: true, inverterP: null, gridP: null);
            }

            // check for user cancelled run
            if (await this.HasRunBeenCancelled(mcRun).ConfigureAwait(false))
            {
                mcRun.State = MeterTestStateEnum.Cancelled;
                mcRun.EndTimeUtc = checkTime;
                return new(stepComplete: true, inverterP: null, gridP: null);
            }

            if (!mcRun.StepStartUtc.HasValue || !mcRun.StepEndUtc.HasValue)
            {
                // Thrown into the caller's handler, which records the current step as faulted.
                throw new Exception("Missing required step details");
            }

            // do the work
            var startEpoch = mcRun.StepStartUtc.Value.ToEpoch();
            var endEpoch = DateTime.UtcNow.ToEpoch();
            // Covers from the step's start to now, so readings from earlier steps are not
            // included.
            var statuses = await this.azureStorageRepository.GetDataInRangeAsync(mcRun.SerialNumber, startEpoch, endEpoch).ConfigureAwait(false);
            if (statuses.Count <= 0)
            {
                // Tuya data is fetched only when Azure returned nothing, and is then appended to
                // the same list.
                var statusesOnTuya = await this.tuyaStorageRepository.GetDataInRangeAsync(mcRun.SerialNumber, startEpoch, endEpoch).ConfigureAwait(false);
                if (statusesOnTuya.Count > 0)
                {
                    statuses.AddRange(statusesOnTuya);
                }
            }

            // Step 0 has no ramp target; it only waits for the inverter to settle near the initial
            // power.
            if (mcRun.CurrentStep == 0)
            {
                return GetStepZeroResults(settings, (DateTime)mcRun.StepEndUtc, checkTime, statuses, mcRun);
            }

            // The step's entry is matched on step number alone; if none is found, GetStepResult
            // logs it and treats the step as complete.
            var stepEndState = GetStepResult(settings, mcRun.GetInverterPowerMode(), (DateTime)mcRun.StepEndUtc, checkTime, statuses, mcRun.GetStepResults().FirstOrDefault(r => r.Step == mcRun.CurrentStep));

            if (stepEndState.StepComplete)
            {
                // End conditions are only checked once a ramp step has finished.
                LookForAndSetEndConditions(settings, mcRun);
            }

            return stepEndState;
        }

        /// <summary>
        /// Adds the next Running step with its ramp and target, sends its schedule, then advances
        /// the run's step counters. The counters change only after the schedule call succeeds.
        /// </summary>
        internal async Task RollSchedulesToNextStep(MeterCheckSettings settings, MeterCheckRun mcRun, MeterCheckStepEndState priorEndState)
        {
            var previousScheduleId = mcRun.StepScheduleId;

            // For example, 10:05:00 plus a 30 s start delay gives a changeover at 10:05:30, and a
            // 120 s step period ends the step at 10:07:30.
            var stepChangeOver = GetNextSecondUtc().AddSeconds(settings.StepStartDelaySec);
            var nextStep = mcRun.CurrentStep + 1;
            var nextStepEnd = stepChangeOver.AddSeconds(settings.StepPeriodSec);

            // prepare upcoming step details
            var newStep = 
                new MeterCheckStepResult('1', nextStep, MeterTestStateEnum.Running, priorEndState.InverterP ?? 0, priorEndState.GridP ?? 0, null);
            // Derives RampPower and GridTarget from the prior readings and the run's mode.
            CalculateStepPowerRateAndTarget(settings, mcRun.GetInverterPowerMode(), newStep);
            mcRun.AddStepResult(newStep);

            // The new schedule's power is this step's RampPower.
            var nextStepScheduleId = await RollSchedulesAsync(settings, mcRun, previousScheduleId, stepChangeOver, newStep.RampPower).ConfigureAwait(false);

            // update for next round
            this.UpdateEstimatedRunTime(settings, mcRun);

            mcRun.CurrentStep = nextStep;
            mcRun.StepScheduleId = nextStepScheduleId; // setup next step schedule id.
            mcRun.StepStartUtc = stepChangeOver;
            mcRun.StepEndUtc = nextStepEnd;
        }

        /// <summary>
        /// Creates the next step's schedule and then ends the previous one at the changeover, so
        /// the two meet at the same moment. Returns the new schedule id as a string.
        /// </summary>
        internal async Task<string> RollSchedulesAsync(MeterCheckSettings settings, MeterCheckRun mcRun, string previousScheduleId, DateTime stepChangeOver, Watt? newRampPower)
        {
            // create schedule for next step
            var schedule = new CreateScheduleRequestBySerialNumberDto(
                serialNumber: mcRun.SerialNumber,
                userNotes: null, 
                startTimeUtc: stepChangeOver,
                duration: TimeSpan.FromSeconds(settings.StepPeriodSec + settings.StepDelaySec + settings.TestBufferPeriodSec),
                desiredMode: new QuanotiaPowerModeDto(mcRun.GetInverterPowerModePublic(), newRampPower?.AsInt(Watt.Unit) ?? 0)
            );
            var newStepScheduleId = await scheduleRepository.CreateScheduleBySerialNumberAsync(mcRun.RequestedByUserId, schedule).ConfigureAwait(false);

            // close current meter check schedule
            if (previousScheduleId != null)
            {
                // A failure to end the old schedule is ignored; the new schedule id is still
                // returned.
                try
                {
                    await scheduleRepository.UpdateScheduleEndTimeAsync(mcRun.RequestedByUserId, mcRun.SerialNumber, previousScheduleId, stepChangeOver).ConfigureAwait(false);
                }
                catch
                {
                }
            }

            return newStepScheduleId.ToString();
        }

        /// <summary>
        /// Sets a step's ramp power and grid target. Step 0 uses the initial rate with a target of
        /// 0. Later steps add StepPowerRateW to the size of the prior inverter reading and move the
        /// target by PassThreshold0To1 of that rate from the prior grid reading.
        /// </summary>
        internal void CalculateStepPowerRateAndTarget(MeterCheckSettings settings, InverterModeValue powerMode, MeterCheckStepResult stepDetails)
        {
            // first step is sent ramp power vs target is last measured, then just set target to be at or near 0 later
            if (stepDetails.Step == 0)
            {
                stepDetails.RampPower = settings.InitialPowerRateW;
                stepDetails.GridTarget = 0;
                return;
            }

            // if discharging we respond by incrementing the export value
            if (powerMode == InverterModeValue.ExportPower)
            {
                // For example, prior inverter 1000 W with a 500 W rate gives a 1500 W ramp, and
                // prior grid 200 W with threshold 0.8 gives a target of 200 + 400 = 600 W.
                stepDetails.RampPower = stepDetails.PriorInverterP + (Watt)settings.StepPowerRateW; // ramp stepping
                stepDetails.GridTarget = stepDetails.PriorGridP + (Watt)(settings.StepPowerRateW * settings.PassThreshold0To1); // pass target is a percentage of the ramp rate above 0
            }
            // if chargeing we respond by decrementing the import value
            else
            {
                // The prior reading is negated, so a prior -1000 W with a 500 W rate gives 1000 +
                // 500 = 1500 W.
                stepDetails.RampPower = (stepDetails.PriorInverterP * -1) + (Watt)settings.StepPowerRateW; // ramp stepping
                // For example, prior grid 300 W, rate 500 W and threshold 0.8 give a target of 300
                // - 400 = -100 W.
                stepDetails.GridTarget = stepDetails.PriorGridP - (Watt)(settings.StepPowerRateW * settings.PassThreshold0To1); // pass target is a percentage of the ramp rate below 0
            }
        }

        /// <summary>
        /// Judges step 0. It waits while time remains and either no data has arrived or the
        /// inverter is still above the initial power band. After a timeout with no data or too much
        /// power, it records a faulted step 0. The run then moves on in every case once the step is
        /// complete.
        /// </summary>
        internal MeterCheckStepEndState GetStepZeroResults(MeterCheckSettings settings, DateTime stepPeriodEnd, DateTime checkTime, IEnumerable<SystemStatus> statuses, MeterCheckRun mcRun)
        {
            // if data was found, check latest
            var inverterP = statuses.Any() ? (Watt)(statuses.OrderByDescending(s => s?.Date).FirstOrDefault()?.Inverter?.InverterP ?? 0) : (Watt?)null;
            var gridP = statuses.Any() ? (Watt)(statuses.OrderByDescending(s => s?.Date).FirstOrDefault()?.Grid?.P ?? 0) : (Watt?)null;
            // The deadline is the step end plus StepDelaySec.
            var moreTimeToGo = checkTime < stepPeriodEnd.AddSeconds(settings.StepDelaySec);
            // For example, 100 W initial rate plus a 50 W threshold gives a band of 150 W: a 120 W
            // reading is true. A null reading counts as 0 and is also true.
            var noPowerDetected = Math.Abs(inverterP.AsInt(Watt.Unit) ?? 0) < settings.InitialPowerRateW + settings.InitialPowerThresholdW;
            if (moreTimeToGo && (!statuses.Any() || !noPowerDetected))
            {
                // hold until time out or data matches
                return new(stepComplete: false, inverterP: null, gridP: null);
            }

            // Reached only after the deadline, or when data is in the band; the faulted entry is
            // added only in the first case.
            if (!statuses.Any() || !noPowerDetected)
            {
                var issue = !statuses.Any() ? MeterCheckIssue.NoDataFromStep : MeterCheckIssue.PowerDetectedFromHousehold;
                var stepInfo = new MeterCheckStepResult('1', 0, MeterTestStateEnum.Faulted, inverterP, gridP, 0, false, issue);
                // For step 0 this sets the ramp to InitialPowerRateW and the target to 0.
                CalculateStepPowerRateAndTarget(settings, mcRun.GetInverterPowerMode(), stepInfo);
                mcRun.AddStepResult(stepInfo);
            }

            // for initial step record the grids starting power to help determine the expected results of the next ramp
            mcRun.StartGridP = gridP;
            mcRun.State = MeterTestStateEnum.Running;

            // if we are timed out or power matches then we are done, move forward
            return new(stepComplete: true, inverterP: inverterP, gridP: gridP);
        }

        /// <summary>
        /// Judges a ramp step. It passes as soon as the latest grid reading or the window average
        /// is past the target. Otherwise it waits until the deadline, then fails the step and
        /// guesses a cause.
        /// </summary>
        internal MeterCheckStepEndState GetStepResult(MeterCheckSettings settings, InverterModeValue powerMode, DateTime stepPeriodEnd, DateTime checkTime, IEnumerable<SystemStatus> statuses, MeterCheckStepResult? stepDetails)
        {
            // hold until time out or data matches
            if (!statuses.Any() && checkTime < stepPeriodEnd.AddSeconds(settings.StepDelaySec))
            {
                return new(stepComplete: false, inverterP: null, gridP: null);
            }

            // if data was found, check latest
            var inverterP = statuses.Any() ? (Watt)(statuses.OrderByDescending(s => s?.Date).FirstOrDefault()?.Inverter?.InverterP ?? 0) : (Watt?)null;
            var gridP = statuses.Any() ? (Watt)(statuses.OrderByDescending(s => s?.Date).FirstOrDefault()?.Grid?.P ?? 0) : (Watt?)null;
            // The window average counts missing grid readings as 0 and is rounded to whole watts,
            // e.g. 100, 250 and null give 350 / 3 = 116.67, rounded to 117.
            var gridIsAverage = statuses.Any() ? (Watt?)Math.Round(statuses.Average(s => s?.Grid?.P ?? 0), 0) : (Watt?)null;
            if (stepDetails == null)
            {
                // The missing entry is only logged; the step still counts as complete, so the run
                // keeps moving.
                logger.TrackException(new ArgumentNullException(nameof(stepDetails)));

                return new(stepComplete: true, inverterP, gridP);
            }

            // A passing latest reading ends the step early, before its deadline.
            if (IsValueWithinTargetRange(powerMode, gridP, stepDetails.GridTarget))
            {
                stepDetails.StepState = MeterTestStateEnum.Complete;
                stepDetails.GridActual = gridP;
                stepDetails.StepPassed = true;
                stepDetails.StepIssue = MeterCheckIssue.None;

                return new(stepComplete: true, inverterP, gridP);
            }

            if (IsValueWithinTargetRange(powerMode, gridIsAverage, stepDetails.GridTarget))
            {
                stepDetails.StepState = MeterTestStateEnum.Complete;
                stepDetails.GridActual = gridIsAverage;
                stepDetails.StepPassed = true;
                stepDetails.StepIssue = MeterCheckIssue.None;

                // The average is returned as the grid reading, so it becomes the next step's prior
                // grid value.
                return new(stepComplete: true, inverterP, gridIsAverage);
            }

            // Neither value has passed yet; keep waiting while the deadline is still ahead.
            if (checkTime < stepPeriodEnd.AddSeconds(settings.StepDelaySec))
            {
                return new(stepComplete: false, inverterP: null, gridP: null);
            }

            // if we are timed out or power matches then we are done, move forward
            var stepIssue = MeterCheckIssue.Unknown;

            // have a go at recommending if the issue is with the CT direction
            var otherPowerMode =
                (powerMode== InverterModeValue.ImportPower)
                ? InverterModeValue.ExportPower
                : InverterModeValue.ImportPower;

            // Checks whether the average moved past the prior grid in the opposite direction. For
            // example, in ImportPower with prior grid 200 W, an average of 650 W is above 200 W
            // and is flagged WrongCtDirection.
            if (IsValueWithinTargetRange(otherPowerMode, gridIsAverage, stepDetails.PriorGridP))
            {
                stepIssue = MeterCheckIssue.WrongCtDirection;
            }
            else if (!statuses.Any())
            {
                stepIssue = MeterCheckIssue.NoDataFromStep;
            }

            stepDetails.StepState = MeterTestStateEnum.Complete;
            stepDetails.GridActual = gridIsAverage;
            stepDetails.StepPassed = false;
            stepDetails.StepIssue = stepIssue;

            // The failed step still completes, using the average as the grid reading handed to the
            // next step.
            return new(stepComplete: true, inverterP, gridIsAverage);
        }

        /// <summary>
        /// Comparisons with a null value or target are false in C#, so missing data never counts as
        /// within range.
        /// </summary>
        internal bool IsValueWithinTargetRange(InverterModeValue powerMode, Watt? value, Watt? target)
        {
            // if discharging or charging then the value must have gone up or down, relative to target to count
            if (powerMode == InverterModeValue.ImportPower)
                return value < target;
            else if (powerMode == InverterModeValue.ExportPower)
                return value > target;
            else
                throw new Exception("Unexpected power mode specified. GetStepResult() only supports ImportPower & ExportPower.");
        }

        /// <summary>
        /// Sets EstimatedRunTimeSec to the elapsed seconds plus the expected remaining ramps times
        /// the length of one ramp cycle. Passes so far shorten the expected number of ramps from
        /// MaxNumberOfRamps toward MinNumberOfRamps.
        /// </summary>
        internal void UpdateEstimatedRunTime(MeterCheckSettings settings, MeterCheckRun mcRun)
        {
            // Running steps have no verdict yet, so only judged steps are counted.
            var previousWhichHaveActuallyBeenTested = mcRun.GetStepResults().Where(r => r.StepState != MeterTestStateEnum.Running);
            var passedCount = previousWhichHaveActuallyBeenTested.Count(r => r.StepPassed ?? false);
            var failedCount = previousWhichHaveActuallyBeenTested.Count(r => !(r.StepPassed ?? false));
            var totalRunCount = previousWhichHaveActuallyBeenTested.Count();

            // number of extra ramps we expect we'll be doing given ratio of failed to passed and min and max required is stable
            decimal remainingRampsExpected = 0;
            if (passedCount == 0)
            {
                // simple case: all remaining ramps could be needed given no passes have occured yet
                remainingRampsExpected = settings.MaxNumberOfRamps - totalRunCount;
            }
            else
            {
                // shorten the remaining expected runs based on increasing passes vs min required
                decimal passRatio = (decimal)passedCount / settings.MinNumberOfRamps;
                decimal ratioRemaining = settings.MaxNumberOfRamps - settings.MinNumberOfRamps;
                // For example, Max 10, Min 3 and 2 passes give 10 - (2/3 * 7) = 5.33; with 4
                // judged steps, 1.33 ramps remain.
                var estMaxRampCountForAverageResults = settings.MaxNumberOfRamps - (passRatio * ratioRemaining);
                remainingRampsExpected = estMaxRampCountForAverageResults - totalRunCount;
            }

            // For example, (30 + 120 + 15) s * 1.33 = 219.45, which is truncated to 219 s.
            var estRemaining = (int)((settings.StepStartDelaySec + settings.StepPeriodSec + settings.StepDelaySec) * remainingRampsExpected);
            // Before step 0 has finished, its start delay and initial period are added as well.
            if (mcRun.CurrentStep == 0)
                estRemaining += settings.StepStartDelaySec + settings.InitialStepPeriodSec;

            var elapsedSec = 0;
            // A start time still in the future counts as zero elapsed, as at run creation.
            if (mcRun.StartTimeUtc < DateTime.UtcNow)
                elapsedSec = (int)(DateTime.UtcNow - mcRun.StartTimeUtc).TotalSeconds;

            mcRun.EstimatedRunTimeSec = elapsedSec + estRemaining;
        }

        /// <summary>
        /// Ends the run when enough ramps have passed, enough have shown a reversed CT, or the
        /// judged steps reach MaxNumberOfRamps. The checks are tried in that order, and each one
        /// sets the state, end time and one phase result.
        /// </summary>
        internal void LookForAndSetEndConditions(MeterCheckSettings settings, MeterCheckRun mcRun)
        {
            var previousWhichHaveActuallyBeenTested = mcRun.GetStepResults().Where(r => r.StepState != MeterTestStateEnum.Running);
            var testedCount = previousWhichHaveActuallyBeenTested.Count();
            var passedCount = previousWhichHaveActuallyBeenTested.Count(r => r.StepPassed ?? false);
            // Only judged steps count, including a faulted step 0 entry if one was added.
            var wrongCtDirectionCount = previousWhichHaveActuallyBeenTested.Count(r => r.StepIssue == MeterCheckIssue.WrongCtDirection);

            // server logic to stop test if done
            if (passedCount >= settings.MinNumberOfRamps) // check for pass minimum
            {
                mcRun.State = MeterTestStateEnum.Complete;
                mcRun.EndTimeUtc = this.clock.GetCurrentInstant().ToDateTimeUtc();

                // Takes the phase of the first step entry, or the default char if there are none.
                var phase = mcRun.GetStepResults().Select(r => r.Phase).FirstOrDefault();
                var result = new MeterCheckPhaseResult(phase, TestPhaseResultEnum.Pass, TestPhaseResultEnum.Pass);
                mcRun.AddPhaseResult(result);
            }
            else if (wrongCtDirectionCount >= settings.MinNumberOfRamps) // check for min fail with wrong direction
            {
                mcRun.State = MeterTestStateEnum.Complete;
                mcRun.EndTimeUtc = this.clock.GetCurrentInstant().ToDateTimeUtc();

                var phase = mcRun.GetStepResults().Select(r => r.Phase).FirstOrDefault();
                var result = new MeterCheckPhaseResult(phase, TestPhaseResultEnum.CtPolarityWrong, TestPhaseResultEnum.Pass);
                mcRun.AddPhaseResult(result);
            }
            else if (testedCount >= settings.MaxNumberOfRamps) // check for hard max across pass and fail
            {
                mcRun.State = MeterTestStateEnum.Faulted;
                mcRun.EndTimeUtc = this.clock.GetCurrentInstant().ToDateTimeUtc();

                var phase = mcRun.GetStepResults().Select(r => r.Phase).FirstOrDefault();

                // we have to judge if something went wrong or just not accurate enough
                var distanceFromTargetPassed = mcRun.GetStepResults().Count(r => r.GridActual > -100 && r.GridActual < 100); // how many where we only out by 100W or less either way

                // For example, 7 close readings out of 10 judged steps give 0.7; against a
                // threshold of 0.8 this falls through to the branches below.
                var distanceFromTargetAverage = (decimal)distanceFromTargetPassed / testedCount;
                if (distanceFromTargetAverage > settings.PassThreshold0To1)
                {
                    // results where close but never perfect - accuracy issue
                    var result = new MeterCheckPhaseResult(phase, TestPhaseResultEnum.InaccurateWattmeterOrCt, TestPhaseResultEnum.CtPolarityWrong);
                    mcRun.AddPhaseResult(result);
                }
                else if (passedCount >= 1)
                {
                    // atleast one worked, just not enough
                    var result = new MeterCheckPhaseResult(phase, TestPhaseResultEnum.UnableToPassHardMax, TestPhaseResultEnum.Pass);
                    mcRun.AddPhaseResult(result);
                }
                else
                {
                    // never even got a different result
                    var result = new MeterCheckPhaseResult(phase, TestPhaseResultEnum.UnableToPassHardMax, TestPhaseResultEnum.UnableToPassHardMax);
                    mcRun.AddPhaseResult(result);
                }
            }
        }

        /// <summary>
        /// Reads the latest status and device twin, throws when a blocking issue is found, and
        /// otherwise sets the run's power mode from battery state of charge.
        /// </summary>
        internal async Task DetermineInverterWorkMode(MeterCheckRun mcRun)
        {
            // determine mode
            var ss = await meterCheckRepository.GetLatestSystemStatusTrustedAsync(mcRun.SerialNumber).ConfigureAwait(false);
            var dt = await meterCheckRepository.GetRossLatestDeviceTwinTrustedAsync(mcRun.SerialNumber).ConfigureAwait(false);
            var utcNow = clock.GetCurrentInstant().ToDateTimeUtc();
            // Only blocking checks are applied here, so solar output does not prevent a start.
            var prereqError = CheckForInverterIssues(ss, dt, utcNow, true);

            if (prereqError != null)
                throw new Exception("Meter Check can not be started due to error code '" + prereqError + "'.");

            // For example, SoC 80 exports and 79.9 imports.
            if (ss.Battery.SoC >= 80)
            {
                mcRun.PowerMode = "ExportPower";
            }
            else
            {
                mcRun.PowerMode = "ImportPower";
            }
        }

        /// <summary>
        /// Adds a phase '2' result for sites with AC-coupled enabled, judged from the latest
        /// third-party inverter power. It uses a new step number after the ramp steps. Sites
        /// without AC coupling are left unchanged.
        /// </summary>
        internal async Task AcCoupledCheck(MeterCheckSettings settings, MeterCheckRun mcRun)
        {
            var isAcCoupledEnabled = await IsAcCoupledEnabled(mcRun.SerialNumber).ConfigureAwait(false);
            if(isAcCoupledEnabled)
            {
                // The AC-coupled result gets its own step number after the last ramp step.
                mcRun.CurrentStep++;

                var ss = await meterCheckRepository.GetLatestSystemStatusTrustedAsync(mcRun.SerialNumber).ConfigureAwait(false);
                var thirdPartyPower = ss?.ThirdPartyInverter?.P;

                // For example, with a 200 W threshold, 350 W passes, -350 W is flagged as reversed
                // CT, and 150 W, exactly 200 W or no reading all fall to the faulted case.
                if (thirdPartyPower.HasValue && thirdPartyPower.Value > settings.ThirdPartyThresholdW)
                {
                    // if very positive result in pass
                    mcRun.AddStepResult(new MeterCheckStepResult('2', 
                        mcRun.CurrentStep,
                        MeterTestStateEnum.Complete,
                        0,
                        0,
                        (Watt)thirdPartyPower.Value,
                        true,
                        MeterCheckIssue.None));
                    mcRun.AddPhaseResult(new MeterCheckPhaseResult('2', TestPhaseResultEnum.Pass, TestPhaseResultEnum.Pass));
                }
                else if (thirdPartyPower.HasValue && thirdPartyPower.Value < settings.ThirdPartyThresholdW * -1)
                {
                    // if very negative result in fail
                    mcRun.AddStepResult(new MeterCheckStepResult('2', 
                        mcRun.CurrentStep,
                        MeterTestStateEnum.Complete,
                        0,
                        0,
                        (Watt)thirdPartyPower.Value,
                        false,
                        MeterCheckIssue.WrongCtDirection));
                    mcRun.AddPhaseResult(new MeterCheckPhaseResult('2', TestPhaseResultEnum.CtPolarityWrong, TestPhaseResultEnum.Pass));
                }
                else
                {
                    // if somewhere between make it a fail
                    mcRun.AddStepResult(new MeterCheckStepResult('2', 
                        mcRun.CurrentStep,
                        MeterTestStateEnum.Faulted,
                        0,
                        0,
                        (Watt)(thirdPartyPower ?? 0),
                        false,
                        MeterCheckIssue.Unknown));
                    mcRun.AddPhaseResult(new MeterCheckPhaseResult('2', TestPhaseResultEnum.InaccurateWattmeterOrCt, TestPhaseResultEnum.CtPolarityWrong));
                }
                return;               
            }
        }

        /// <summary>
        /// Stores a JSON summary holding the run start, the requesting user and one pass flag per
        /// phase result as the device's latest meter check result.
        /// </summary>
        internal async Task SaveMeterCheckResults(MeterCheckRun mcRun)
        {
            var resultObject = new MeterCheckDto(Instant.FromDateTimeUtc(mcRun.StartTimeUtc), mcRun.RequestedByUserId, mcRun.GetPhaseResults()
                .Select(r => r.DidPhasePass()));
            var settings = new JsonSerializerSettings();
            // NodaTime settings let the Instant in the DTO serialise through Json.NET.
            settings.ConfigureForNodaTime(DateTimeZoneProviders.Tzdb);
            var meterCheckDetail = JsonConvert.SerializeObject(resultObject, settings);
            await this.productDbRepository.SetLatestMeterCheckResultTrustedAsync(mcRun.SerialNumber, meterCheckDetail).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses reported settings rather than desired ones, so only what the device reports counts;
        /// a null flag is treated as disabled.
        /// </summary>
        internal async Task<bool> IsAcCoupledEnabled(string serialNumber)
        {
            var deviceInfo = await specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(serialNumber).ConfigureAwait(false);
            var reader = SettingsReaderProvider.Get(deviceInfo);
            var reportedACCoupledSettings = reader.GetACCoupledSettings(UniveralSettingSource.Reported);
            return reportedACCoupledSettings.IsACCoupledEnabled ?? false;
        }

        /// <summary>
        /// Ends the current step schedule and the mode schedule at the run's end time, or now if
        /// unset. For Ross devices it also ends the operating envelope created at start.
        /// </summary>
        internal async Task CloseOutRunSchedulesAsync(MeterCheckRun mcRun)
        {
            // set schedule to end on mc end time
            if (mcRun.StepScheduleId != null)
            {
                try
                {
                    // A failure to end either schedule is ignored, so the second schedule and the
                    // envelope are still handled.
                    await this.scheduleRepository.UpdateScheduleEndTimeAsync(mcRun.RequestedByUserId, mcRun.SerialNumber, mcRun.StepScheduleId, mcRun.EndTimeUtc ?? this.clock.GetCurrentInstant().ToDateTimeUtc()).ConfigureAwait(false);
                }
                catch
                {
                }
            }

            if (mcRun.RunModeScheduleId != null)
            {
                try
                {
                    await this.scheduleRepository.UpdateScheduleEndTimeAsync(mcRun.RequestedByUserId, mcRun.SerialNumber, mcRun.RunModeScheduleId, mcRun.EndTimeUtc ?? this.clock.GetCurrentInstant().ToDateTimeUtc()).ConfigureAwait(false);
                }
                catch
                {
                }
            }

            var deviceInfo = await specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(mcRun.SerialNumber).ConfigureAwait(false);
            var builder = SettingsBuilderProvider.Get(deviceInfo, clock);
            if (builder is RossSettingsBuilder)
            {
                // Unlike the schedule updates, a failure here is not caught in this method and
                // reaches the caller's handler.
                await this.operatingEnvelopeRepository.UpdateOperatingEnvelopeEndTimeAsync(mcRun.RequestedByUserId, mcRun.RunModeScheduleId, mcRun.EndTimeUtc ?? this.clock.GetCurrentInstant().ToDateTimeUtc()).ConfigureAwait(false);
            }
        }

        #region private methods

        /// <summary>
        /// Reads the cancel flag already loaded on the run. When it is set, the run is marked
        /// cancelled and saved at once. Any error is logged and treated as not cancelled, so the
        /// step check carries on.
        /// </summary>
        private async Task<bool> HasRunBeenCancelled(MeterCheckRun mcRun)
        {
            try
            {
                var cancelled = mcRun.CancelRequested.GetValueOrDefault();
                if (cancelled)
                {
                    mcRun.State = MeterTestStateEnum.Cancelled;
                    mcRun.EndTimeUtc = this.clock.GetCurrentInstant().ToDateTimeUtc();
                    await this.meterCheckRepository.UpdateMeterCheckRun(mcRun).ConfigureAwait(false);
                }

                return cancelled;
            }
            catch (Exception ex)
            {
                logger.TrackException(ex);
                return false;
            }
        }

        /// <summary>
        /// Adds one second and drops the fraction, e.g. 10:00:00.400 gives 10:00:01 and
        /// 10:00:00.000 also gives 10:00:01, so the result is always strictly later than now.
        /// </summary>
        private DateTime GetNextSecondUtc()
        { 
            var utcTime = this.clock.GetCurrentInstant().ToDateTimeUtc();
            utcTime = utcTime.AddSeconds(1); // add a little buffer between test and operational schedules, they were getting mixed up 
            var nextSecond = new DateTime(year: utcTime.Year, month: utcTime.Month, day: utcTime.Day,
                hour: utcTime.Hour, minute: utcTime.Minute, second: utcTime.Second, kind: DateTimeKind.Utc);
            return nextSecond;
        }

        /// <summary>
        /// Maps each listed inverter mode to its schedule mode string; any other value throws
        /// ArgumentException.
        /// </summary>
        private static string MapInverterToSchedule(InverterModeValue val)
        {
            string cfgVals;
            switch (val)
            {
                case InverterModeValue.ChargeBattery:
                    cfgVals = "ChargeB";
                    break;
                case InverterModeValue.DischargeBattery:
                    cfgVals = "DischargeB";
                    break;
                case InverterModeValue.Auto:
                    cfgVals = "Auto";
                    break;
                case InverterModeValue.ImportPower:
                    cfgVals = "Import";
                    break;
                case InverterModeValue.ExportPower:
                    cfgVals = "Export";
                    break;
                case InverterModeValue.Conserve:
                    cfgVals = "Conserve";
                    break;
                case InverterModeValue.Offgrid:
                    cfgVals = "Offgrid";
                    break;
                case InverterModeValue.Hibernate:
                    cfgVals = "Hibernate";
                    break;
                case InverterModeValue.BuyPower:
                    cfgVals = "BuyPower";
                    break;
                case InverterModeValue.SellPower:
                    cfgVals = "SellPower";
                    break;
                case InverterModeValue.ForceChargeBattery:
                    cfgVals = "ForceChargeBattery";
                    break;
                case InverterModeValue.ForceDischargeBattery:
                    cfgVals = "ForceDischargeBattery";
                    break;
                default:
                    throw new System.ArgumentException($"Invalid powermode for schedules. Supported modes:  Auto, BuyPower, ChargeBattery, Conserve, DischargeBattery, ExportPower, ForceChargeBattery, ForceDischargeBattery, Hibernate, ImportPower, Offgrid, SellPower.");
            }

            return cfgVals;
        }
        #endregion
    }
}
