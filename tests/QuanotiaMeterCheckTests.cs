/*
 * Drives the meter check end to end and step by step through a World that joins
 * MeterCheckProcessor and MeterCheckInspector to in-memory classes: MeterChecks holds the runs,
 * Schedules records the schedules created, DeviceSettings accepts only the trusted JSON patch, and
 * classes from QuanotiaServicesTests supply the clock, stored statuses, products and logger. A
 * test either sets the clock and stored readings and then polls the processor, or calls one
 * processor method directly on a run it built and checks what that method set on the run.
 * MeterChecks rebuilds a run through its constructor on every store and fetch, so later reads show
 * only what was saved, not the object the caller changed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System;
using Newtonsoft.Json.Linq;
using NodaTime;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Bluetooth.MeterTest;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.ViewModels;
using Quanotia.Data.Repositories;
using Quanotia.MeterCheck;
using Quanotia.Public.Api.Schedule;
using Quanotia.Services;
using Quanotia.Units;
using Xunit;

namespace Quanotia.Tests
{
    // Part 003: the meter check. A host polls MeterCheckProcessor.ProcessWaitingMeterCheckSteps; the
    // repositories, storage, schedules and device settings it works through are handed in by the
    // library's caller, here by the small fakes at the end of this file and those of the services tests.
    public class QuanotiaMeterCheckTests
    {
        /// <summary>
        /// Every clock, hand-built run and status reading in these tests is dated from this one
        /// instant, so the times are the same on every test run.
        /// </summary>
        private static readonly Instant Start = Instant.FromUtc(2026, 12, 14, 12, 0, 0);

        /// <summary>
        /// Thrown by the members of the fakes that the meter check never calls.
        /// </summary>
        private static Exception Unused => new NotSupportedException();

        // InitialPowerRateW, InitialPowerThresholdW, Min/MaxNumberOfRamps, StepStartDelaySec,
        // InitialStepPeriodSec, StepPeriodSec, StepDelaySec, StepPowerRateW, TestBufferPeriodSec,
        // PassThreshold0To1, ThirdPartyThresholdW: MeterCheckRepository's defaults.
        private static MeterCheckSettings Settings() => new MeterCheckSettings(500, 200, 3, 5, 0, 20, 15, 5, 500, 30, 0.5m, 150);

        /// <summary>
        /// Builds one reading in which every check is healthy by default: LAN reachable, inverter,
        /// BMS and CT comms up, a single PV string, SoC 50. gridP is nullable so that a test can
        /// give a reading with no grid value, and tests vary inverterP and gridP to move the steps
        /// along.
        /// </summary>
        private static SystemStatus Status(DateTime date, double inverterP, double? gridP, double soc = 50, double pvP = 0,
            bool lan = true, bool inverterComms = true, bool bmsComms = true, bool ctComms = true) => new SystemStatus
        {
            Date = date,
            ConnectionStatus = new ConnectionStatus { IsLANAccessable = lan },
            OuijaBoard = new OuijaBoard { InverterComms = inverterComms, BMSComms = bmsComms, CTComms = ctComms },
            Grid = new GridStatus { P = gridP },
            PV = new PVStatus { PVs = { new PV { P = pvP } } },
            Battery = new BatteryStatus { SoC = soc },
            Inverter = new InverterStatus { InverterP = inverterP },
        };

        /// <summary>
        /// A twin with empty desired and reported JSON. CheckForInverterIssues is given this or
        /// null, and the theory below shows that null alone gives NoCloudCommunication.
        /// </summary>
        private static DeviceTwinDiagDto Twin() =>
            new DeviceTwinDiagDto("device", Start.ToDateTimeUtc(), new DesiredAndReportedDiag(new JObject(), new JObject()), null);

        /// <summary>
        /// Builds a run that is already Running at currentStep. Its step window starts at
        /// stepStartUtc and ends 15 s later, the same as StepPeriodSec in Settings(). The end time,
        /// error, cancel flag and starting grid power start null, and the given step results are
        /// added in order.
        /// </summary>
        private static MeterCheckRun Run(string powerMode, int currentStep, DateTime stepStartUtc, params MeterCheckStepResult[] steps)
        {
            var run = new MeterCheckRun(1, "SN", MeterTestStateEnum.Running, stepStartUtc, null, null, null, null, null, currentStep,
                null, null, powerMode, "mode", "step", stepStartUtc, stepStartUtc.AddSeconds(15), "owner");
            steps.ToList().ForEach(run.AddStepResult);
            return run;
        }

        /// <summary>
        /// A running ramp step on phase '1' with zero ramp power. It carries the grid power seen
        /// before the step and the target that its result is judged against.
        /// </summary>
        private static MeterCheckStepResult Ramp(int step, double priorGridP, double gridTarget) =>
            new MeterCheckStepResult('1', step, MeterTestStateEnum.Running, 0, (Watt)priorGridP) { GridTarget = (Watt)gridTarget };

        // Job 15: a run lined up by the inspector and polled by the processor ramps import power,
        // sees the grid follow three times and is saved as passed.
        [Fact]
        public async Task AMeterCheckRunsFromLineUpToAPassedResult()
        {
            var world = new World();
            // A fresh reading with no PV and 300 W from the grid, so the inspector finds nothing
            // that blocks lining up a run.
            world.Checks.Status = Status(Start.ToDateTimeUtc(), 0, 300);

            var runId = await world.Inspector.LineUpNewRunAsync("owner", "SN");

            var gridP = 300.0;
            // The loop stops as soon as the stored run has an end time, or after six polls if it
            // never gets one.
            for (var poll = 0; poll < 6 && world.Checks.Runs[runId].EndTimeUtc == null; poll++)
            {
                // Each poll moves the clock 30 s, further than any step window plus delay in
                // Settings().
                world.Clock.Now += Duration.FromSeconds(30);
                // Only one fresh reading is stored per poll. The inverter goes 500 W further each
                // poll (0, −500, −1000 …) while the grid falls 400 W (300, −100, −500 …), so the
                // grid follows each ramp.
                world.Storage.Data = new List<SystemStatus> { Status(world.Clock.Now.ToDateTimeUtc(), -500 * poll, gridP) };
                gridP -= 400;
                await world.Processor.ProcessWaitingMeterCheckSteps();
            }

            var status = await world.Inspector.GetRunStatusAsync("owner", runId);
            // This is checked first so that an exception logged during polling shows up as the
            // failure, ahead of the state asserts.
            Assert.Empty(world.Logger.Exceptions);
            Assert.Equal(MeterTestStateEnum.Complete, status.State);
            Assert.Equal(new[] { true, true, true }, status.StepResults.Select(s => s.StepPassed ?? false));
            Assert.True(status.PhaseResults.Single().DidPhasePass());
            // The saved product record carries one pass flag for the single phase.
            Assert.Contains("\"MeterCheckResults\":[true]", world.Products.SavedMeterCheck);
            Assert.Equal(4, world.Schedules.Created.Count);
            Assert.Single(world.Envelopes.Created);
        }

        // Job 15: the inverter checks, in the order they block a run.
        [Theory]
        [InlineData(-3, 0.0, true, true, true, true, 100.0, 50.0, true, MeterTestErrorCode.NoCloudCommunication)]
        [InlineData(0, 0.0, false, true, true, true, 100.0, 50.0, true, MeterTestErrorCode.NoCloudCommunication)]
        [InlineData(0, 0.0, true, false, true, true, 100.0, 50.0, true, MeterTestErrorCode.NoInverterCommunication)]
        [InlineData(0, 0.0, true, true, false, true, 100.0, 50.0, true, MeterTestErrorCode.NoBmsCommunication)]
        [InlineData(0, 0.0, true, true, true, false, 100.0, 50.0, true, MeterTestErrorCode.NoCtCommunication)]
        [InlineData(0, 0.0, true, true, true, true, null, 50.0, true, MeterTestErrorCode.NoGridConnection)]
        [InlineData(0, 150.0, true, true, true, true, 100.0, 50.0, false, MeterTestErrorCode.NeedsNoSolarQuanotia)]
        [InlineData(0, 150.0, true, true, true, true, 100.0, 0.0, true, MeterTestErrorCode.BatteriesNotReady)]
        [InlineData(0, 150.0, true, true, true, true, 100.0, 50.0, true, null)]
        public void InverterIssuesBlockAMeterCheck(int statusAgeMinutes, double pvP, bool lan, bool inverter, bool bms, bool ct,
            double? gridP, double soc, bool onlyShowStoppers, MeterTestErrorCode? expected)
        {
            var now = Start.ToDateTimeUtc();
            // statusAgeMinutes dates the reading against now. At −3 the reading is three minutes
            // old and counts as no cloud communication. At 0 it is current.
            var status = Status(now.AddMinutes(statusAgeMinutes), 0, gridP, soc, pvP, lan, inverter, bms, ct);

            // Each row keeps the checks above its own healthy and breaks one more, so the expected
            // code is the first failing check. Stale reading or no LAN comes first, then inverter,
            // BMS and CT comms, then a missing grid value. 150 W of PV is reported as
            // NeedsNoSolarQuanotia only when onlyShowStoppers is false. With it true, SoC 50
            // passes as null while SoC 0 still gives BatteriesNotReady.
            Assert.Equal(expected, MeterCheckProcessor.CheckForInverterIssues(status, Twin(), now, onlyShowStoppers));
            // With no twin, every row gives NoCloudCommunication, even the row whose reading is
            // healthy.
            Assert.Equal(MeterTestErrorCode.NoCloudCommunication, MeterCheckProcessor.CheckForInverterIssues(status, null, now, onlyShowStoppers));
        }

        // Job 15: a ramp step's target follows the direction of the power mode.
        [Fact]
        public void StepRampAndTargetFollowThePowerMode()
        {
            var processor = new World().Processor;
            // The same as Settings() except that the pass threshold is 0.8.
            var settings = new MeterCheckSettings(500, 200, 3, 5, 0, 20, 15, 5, 500, 30, 0.8m, 150);
            // The arguments are phase, step, state, the inverter power already ramped and the grid
            // power before the step. Step 0 stands for the first ramp of a run.
            var export = new MeterCheckStepResult('1', 1, MeterTestStateEnum.Running, 1000, 100);
            var import = new MeterCheckStepResult('1', 1, MeterTestStateEnum.Running, -1000, 100);
            var first = new MeterCheckStepResult('1', 0, MeterTestStateEnum.Running, -1000, 100);

            processor.CalculateStepPowerRateAndTarget(settings, InverterModeValue.ExportPower, export);
            processor.CalculateStepPowerRateAndTarget(settings, InverterModeValue.ImportPower, import);
            processor.CalculateStepPowerRateAndTarget(settings, InverterModeValue.ImportPower, first);

            // The expected values work out as 1000 W already ramped plus the 500 W StepPowerRateW,
            // which gives 1500 W. The prior 100 W of grid power moves by 0.8 × 500 W, up for
            // export (500 W) and down for import (−300 W).
            Assert.Equal(((Watt)1500, (Watt)500), (export.RampPower.Value, export.GridTarget.Value));
            Assert.Equal(((Watt)1500, (Watt)(-300)), (import.RampPower.Value, import.GridTarget.Value));
            // Step 0 gets the 500 W InitialPowerRateW and a 0 W target, whatever the power already
            // seen.
            Assert.Equal(((Watt)500, (Watt)0), (first.RampPower.Value, first.GridTarget.Value));
            // Auto is neither import nor export, so no direction can be judged. Assert.Throws
            // needs the exact type, so a plain Exception is expected.
            Assert.Throws<Exception>(() => processor.IsValueWithinTargetRange(InverterModeValue.Auto, 1, 0));
        }

        // Job 15: how a ramp step in import mode (target -200 W, prior grid 300 W) ends, given the
        // grid readings seen and the seconds past the step's end.
        [Theory]
        [InlineData("-50,-250", 0, true, true, -250.0, MeterCheckIssue.None)]
        [InlineData("-450,0", 0, true, true, -225.0, MeterCheckIssue.None)]
        [InlineData("", 2, false, null, null, null)]
        [InlineData("100", 2, false, null, null, null)]
        [InlineData("100", 6, true, false, 100.0, MeterCheckIssue.Unknown)]
        [InlineData("500", 6, true, false, 500.0, MeterCheckIssue.WrongCtDirection)]
        [InlineData("", 6, true, false, null, MeterCheckIssue.NoDataFromStep)]
        public async Task ARampStepPassesOnTheLatestOrAverageGridReadingOrTimesOut(string gridReadings, int secondsPastStepEnd,
            bool complete, bool? passed, double? gridActual, MeterCheckIssue? issue)
        {
            var world = new World();
            var stepStart = Start.ToDateTimeUtc();
            var run = Run("ImportPower", 1, stepStart, Ramp(1, 300, -200));
            // An empty string gives no readings at all, because RemoveEmptyEntries drops the empty
            // piece.
            var readings = gridReadings.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(double.Parse).ToList();
            // Readings are stamped one second apart from the step's start, all within its 15 s
            // window, each with the inverter at −800 W.
            world.Storage.Data = readings.Select((p, i) => Status(stepStart.AddSeconds(i), -800, p)).ToList();
            // Moves the clock relative to the run's step end, 15 s after its start. A row at 2 s
            // past still waits, and a row at 6 s gives up; these two values sit either side of the
            // 5 s StepDelaySec.
            world.Clock.Now = Instant.FromDateTimeUtc(run.StepEndUtc.Value.AddSeconds(secondsPastStepEnd));

            // In the passing rows the −200 W target is met in one of two ways. In "-50,-250" the
            // latest reading, −250, meets it. In "-450,0" the latest reading, 0, does not, but the
            // average, (−450 + 0) / 2 = −225, does, and that average is recorded. A failed reading
            // of 500 W has risen above the prior 300 W instead of falling, which is recorded as
            // WrongCtDirection.
            var end = await world.Processor.CheckResultsOfPreviousStep(Settings(), run);

            // Judging a step updates the single result already on the run; it adds no new one.
            var step = run.GetStepResults().Single();
            Assert.Equal(complete, end.StepComplete);
            Assert.Equal(passed, step.StepPassed);
            Assert.Equal(gridActual, (double?)step.GridActual?.Value);
            Assert.Equal(issue, step.StepIssue);
            Assert.Equal(complete ? MeterTestStateEnum.Complete : MeterTestStateEnum.Running, step.StepState);
        }

        // Job 15: step 0 waits for the inverter to settle below 700 W, records the starting grid
        // power and puts the run to Running; a household that keeps drawing is recorded.
        [Theory]
        [InlineData(-1000, 2, false, null)]
        [InlineData(-600, 2, true, null)]
        [InlineData(-1000, 6, true, MeterCheckIssue.PowerDetectedFromHousehold)]
        public async Task StepZeroWaitsForTheInverterToSettle(double inverterP, int secondsPastStepEnd, bool complete, MeterCheckIssue? issue)
        {
            var world = new World();
            var run = Run("ImportPower", 0, Start.ToDateTimeUtc());
            // Run() builds a Running run. Setting it to Queued here lets the assert show whether
            // step 0 moved it to Running.
            run.State = MeterTestStateEnum.Queued;
            // A single reading at the step's start. Its 250 W grid value becomes StartGridP once
            // step 0 completes.
            world.Storage.Data = new List<SystemStatus> { Status(Start.ToDateTimeUtc(), inverterP, 250) };
            world.Clock.Now = Instant.FromDateTimeUtc(run.StepEndUtc.Value.AddSeconds(secondsPastStepEnd));

            var end = await world.Processor.CheckResultsOfPreviousStep(Settings(), run);

            Assert.Equal(complete, end.StepComplete);
            Assert.Equal(complete ? MeterTestStateEnum.Running : MeterTestStateEnum.Queued, run.State);
            Assert.Equal(complete ? (Watt?)250 : null, run.StartGridP);
            // SingleOrDefault, because a step 0 that ends without an issue may leave no step
            // result at all.
            Assert.Equal(issue, run.GetStepResults().SingleOrDefault()?.StepIssue);
        }

        // Job 15: the end conditions, checked after each step in order: enough passes, enough
        // reversed readings, then the ramp cap, judged on how close the readings came.
        [Theory]
        [InlineData("P,P,P", MeterTestStateEnum.Complete, TestPhaseResultEnum.Pass, TestPhaseResultEnum.Pass)]
        [InlineData("R,R,R", MeterTestStateEnum.Complete, TestPhaseResultEnum.CtPolarityWrong, TestPhaseResultEnum.Pass)]
        [InlineData("C,C,C,P,F", MeterTestStateEnum.Faulted, TestPhaseResultEnum.InaccurateWattmeterOrCt, TestPhaseResultEnum.CtPolarityWrong)]
        [InlineData("F,F,P,P,F", MeterTestStateEnum.Faulted, TestPhaseResultEnum.UnableToPassHardMax, TestPhaseResultEnum.Pass)]
        [InlineData("F,F,F,F,F", MeterTestStateEnum.Faulted, TestPhaseResultEnum.UnableToPassHardMax, TestPhaseResultEnum.UnableToPassHardMax)]
        [InlineData("P,P,F,F", MeterTestStateEnum.Running, null, null)]
        public void TheRunEndsOnEnoughPassesReversedReadingsOrTheRampCap(string steps, MeterTestStateEnum state,
            TestPhaseResultEnum? orientation, TestPhaseResultEnum? clamp)
        {
            // P passed, R reversed, C close to zero but failed, F failed far off.
            var results = steps.Split(',').Select((s, i) => new MeterCheckStepResult('1', i + 1, MeterTestStateEnum.Complete, 0, 0,
                (Watt)(s == "C" ? 50 : -900), s == "P", s == "R" ? MeterCheckIssue.WrongCtDirection : MeterCheckIssue.None)).ToArray();
            // currentStep equals the number of steps given, so the last result is the step just
            // finished. Three passes or three reversals match MinNumberOfRamps 3 and end the run.
            // Five steps reach MaxNumberOfRamps 5 and fault it, while four steps without three
            // passes leave it Running.
            var run = Run("ImportPower", results.Length, Start.ToDateTimeUtc(), results);

            // Only the run object in memory is changed. Nothing is stored in the World.
            new World().Processor.LookForAndSetEndConditions(Settings(), run);

            Assert.Equal(state, run.State);
            // A run that is still running gets no phase result, so the orientation and clamp
            // expected for it are both null.
            var phase = run.GetPhaseResults().SingleOrDefault();
            Assert.Equal(orientation, phase?.Orientation);
            Assert.Equal(clamp, phase?.Clamp);
        }

        // Job 15: the run time estimate shrinks as steps pass.
        [Theory]
        [InlineData("", 0, 140)]
        [InlineData("F", 1, 100)]
        [InlineData("P,F", 2, 60)]
        public void EstimatedRunTimeCountsTheRampsStillExpected(string steps, int currentStep, int expectedSec)
        {
            // MaxNumberOfRamps is 6 here, one more than in Settings(). Each completed step in the
            // rows takes 40 s off the estimate: 140, then 100, then 60.
            var settings = new MeterCheckSettings(500, 200, 3, 6, 0, 20, 15, 5, 500, 30, 0.5m, 150);
            var results = steps.Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select((s, i) => new MeterCheckStepResult('1', i + 1, MeterTestStateEnum.Complete, 0, 0, 0, s == "P")).ToArray();
            // Dated an hour ahead of the real clock, not the World clock.
            var run = Run("ImportPower", currentStep, DateTime.UtcNow.AddHours(1), results);
            // Adds the ramp in progress, numbered one past the completed steps.
            run.AddStepResult(Ramp(currentStep + 1, 0, 0));

            new World().Processor.UpdateEstimatedRunTime(settings, run);

            Assert.Equal(expectedSec, run.EstimatedRunTimeSec);
        }

        // Job 15: the run's status as the API reports it.
        [Fact]
        public void AnEndedRunWithoutPhaseResultsReportsPhaseOneFailed()
        {
            var run = Run("ImportPower", 2, Start.ToDateTimeUtc());
            Assert.True(run.IsRunning());
            Assert.Empty(run.GetStatus().PhaseResults);

            // Once the run has ended as Complete with no phase results, its status reports phase
            // '1' failed on both counts.
            run.EndTimeUtc = Start.ToDateTimeUtc();
            run.State = MeterTestStateEnum.Complete;
            Assert.False(run.IsRunning());
            var phase = run.GetStatus().PhaseResults.Single();
            Assert.Equal(('1', TestPhaseResultEnum.Fail, TestPhaseResultEnum.Fail), (phase.Phase, phase.Orientation, phase.Clamp));

            // A cancelled run reports no phase results at all, even though it has an end time.
            run.State = MeterTestStateEnum.Cancelled;
            Assert.Empty(run.GetStatus().PhaseResults);
            // An unknown power mode string has no inverter mode to map to, so GetInverterPowerMode
            // throws a plain Exception.
            Assert.Throws<Exception>(() => Run("Sideways", 0, Start.ToDateTimeUtc()).GetInverterPowerMode());
        }

        // Job 16: the inspector checks access, reports prerequisites and runs, and cancels.
        [Fact]
        public async Task TheInspectorChecksAccessReportsAndCancels()
        {
            var world = new World();
            var inspector = world.Inspector;
            // 300 W of PV makes the prerequisite check report NeedsNoSolarQuanotia.
            world.Checks.Status = Status(Start.ToDateTimeUtc(), 0, 100, pvP: 300);

            var prerequisites = await inspector.GetAnyPrerequisiteIssuesAsync("owner", "SN");
            Assert.Equal((false, MeterTestErrorCode.NeedsNoSolarQuanotia), (prerequisites.IsHealthy, prerequisites.ErrorCode));
            world.Products.HasAccess = false;
            // Access is denied before any lookup is made, by making HasAccess false for the call.
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => inspector.GetAnyPrerequisiteIssuesAsync("stranger", "SN"));
            world.Products.HasAccess = true;
            // No run has been lined up for this serial yet, so the latest status is null, not an
            // exception.
            Assert.Null(await inspector.GetLatestRunStatusAsync("owner", "SN"));

            world.Checks.Status = Status(Start.ToDateTimeUtc(), 0, 100);
            Assert.True((await inspector.GetAnyPrerequisiteIssuesAsync("owner", "SN")).IsHealthy);
            var runId = await inspector.LineUpNewRunAsync("owner", "SN");
            // The first run has no end time and no cancel request, so HasExistingRun is true and a
            // second run is refused.
            await Assert.ThrowsAsync<Exception>(() => inspector.LineUpNewRunAsync("owner", "SN"));
            // An id with no stored run is reported as unauthorized, not as not found.
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => inspector.GetRunStatusAsync("owner", runId + 1));
            world.Products.HasAccess = false;
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => inspector.CancelRunAsync("stranger", runId));
            world.Products.HasAccess = true;
            Assert.Equal(MeterTestStateEnum.Queued, (await inspector.GetLatestRunStatusAsync("owner", "SN")).State);

            await inspector.CancelRunAsync("owner", runId);
            // The clock has not moved, so only the cancel request makes GetRunsReadyForNextStep
            // hand the run to this poll.
            await world.Processor.ProcessWaitingMeterCheckSteps();

            var statuses = await inspector.GetRunStatusesAsync("owner", "SN");
            Assert.Equal(MeterTestStateEnum.Cancelled, statuses.Single().State);
            Assert.Empty(statuses.Single().PhaseResults);
            // The cancelled run's results are saved with no pass flags.
            Assert.Contains("\"MeterCheckResults\":[]", world.Products.SavedMeterCheck);
        }

        /// <summary>
        /// The processor and inspector joined to the fakes as a host would join them.
        /// </summary>
        internal class World
        {
            public World()
            {
                // The processor looks up settings for "SN", so they are registered in Specs before
                // it is built.
                Specs.Settings["SN"] = new DeviceInfoAndSettings(new RossReportedSettings(), new RossDesiredSettings(), null, new InverterIdentityCard("SN", null, null, (string)null, null), null);
                // The SiteRepo and DeviceSettings are made here and not kept, because no test
                // reads them back.
                Processor = new MeterCheckProcessor(Logger, Clock, Specs, new DeviceSettings(), Checks, Storage, new QuanotiaServicesTests.SiteRepo(), Envelopes, Products, Schedules);
                // The inspector shares the clock, logger, run store and product store with the
                // processor, so what one saves the other sees.
                Inspector = new MeterCheckInspector(Clock, Logger, Checks, Products, Processor);
            }

            /// <summary>
            /// Starts at Start. Tests move Now by hand to pass step ends.
            /// </summary>
            public QuanotiaServicesTests.Clock Clock { get; } = new QuanotiaServicesTests.Clock { Now = Start };
            public QuanotiaServicesTests.Logger Logger { get; } = new QuanotiaServicesTests.Logger();
            public QuanotiaServicesTests.Specs Specs { get; } = new QuanotiaServicesTests.Specs();
            public MeterChecks Checks { get; } = new MeterChecks();
            /// <summary>
            /// Data holds the readings that the processor judges a step on, replaced whole by each
            /// test.
            /// </summary>
            public QuanotiaServicesTests.StatusStore Storage { get; } = new QuanotiaServicesTests.StatusStore();
            public QuanotiaServicesTests.Envelopes Envelopes { get; } = new QuanotiaServicesTests.Envelopes();
            /// <summary>
            /// Tests switch HasAccess to deny a caller and read SavedMeterCheck for the saved
            /// results.
            /// </summary>
            public QuanotiaServicesTests.ProductDb Products { get; } = new QuanotiaServicesTests.ProductDb();
            public Schedules Schedules { get; } = new Schedules();
            public MeterCheckProcessor Processor { get; }
            public MeterCheckInspector Inspector { get; }
        }

        /// <summary>
        /// Keeps runs as the database does: each stored run is a new row built from its columns,
        /// the step and phase results travelling as JSON.
        /// </summary>
        internal class MeterChecks : IMeterCheckRepository
        {
            /// <summary>
            /// Keyed by run id; no entry is ever removed.
            /// </summary>
            public Dictionary<long, MeterCheckRun> Runs { get; } = new Dictionary<long, MeterCheckRun>();
            /// <summary>
            /// The reading that GetLatestSystemStatusTrustedAsync returns, set by the tests before
            /// the inspector is asked.
            /// </summary>
            public SystemStatus Status { get; set; }

            public Task<MeterCheckSettings> GetSettings() => Task.FromResult(Settings());
            /// <summary>
            /// A run is open while it has no end time and no cancel request, so a cancel frees the
            /// serial for a new run before the processor ends the old one.
            /// </summary>
            public Task<bool> HasExistingRun(string serialNumber) =>
                Task.FromResult(Runs.Values.Any(r => r.SerialNumber == serialNumber && r.EndTimeUtc == null && r.CancelRequested == null));
            public Task<long> AddNewMeterCheckRun(MeterCheckRun mcRun)
            {
                // Ids count up from 1, because entries are never removed.
                var id = Runs.Count + 1L;
                // The stored copy starts with no cancel request, whatever the caller's run says.
                Runs[id] = Row(id, mcRun, null);
                return Task.FromResult(id);
            }
            /// <summary>
            /// Returns a new copy each time, or null for an unknown id.
            /// </summary>
            public Task<MeterCheckRun> GetMeterCheckRun(long mcRunId) => Task.FromResult(Runs.TryGetValue(mcRunId, out var r) ? Row(r) : null);
            /// <summary>
            /// Newest first by start time, each as a new copy.
            /// </summary>
            public Task<List<MeterCheckRun>> GetLatestMeterCheckRuns(string serialNumber, int howMany) =>
                Task.FromResult(Runs.Values.Where(r => r.SerialNumber == serialNumber).OrderByDescending(r => r.StartTimeUtc).Take(howMany).Select(Row).ToList());
            public async Task<MeterCheckRun> GetLatestMeterCheckRun(string serialNumber) => (await GetLatestMeterCheckRuns(serialNumber, 1)).FirstOrDefault();
            /// <summary>
            /// An open run is ready once its step end has passed or a cancel is requested. A null
            /// StepEndUtc makes the comparison false, so such a run becomes ready only through a
            /// cancel.
            /// </summary>
            public Task<IEnumerable<MeterCheckRun>> GetRunsReadyForNextStep(DateTime nowUtc) =>
                Task.FromResult(Runs.Values.Where(r => r.EndTimeUtc == null && (r.StepEndUtc <= nowUtc || r.CancelRequested == true)).Select(Row).ToList().AsEnumerable());
            public Task UpdateMeterCheckRun(MeterCheckRun mcRun)
            {
                // Keeps the stored cancel flag rather than the caller's, so a cancel recorded
                // after the processor fetched the run is not lost. An unknown id throws
                // KeyNotFoundException.
                Runs[mcRun.McRunId] = Row(mcRun.McRunId, mcRun, Runs[mcRun.McRunId].CancelRequested);
                return Task.CompletedTask;
            }
            public Task<SystemStatus> GetLatestSystemStatusTrustedAsync(string serialNumber) => Task.FromResult(Status);
            public Task<DeviceTwinDiagDto> GetRossLatestDeviceTwinTrustedAsync(string serialNumber) => Task.FromResult(Twin());
            public Task CancelRun(long mcRunId)
            {
                var run = Runs[mcRunId];
                // Only an open run takes the cancel flag; an ended run is left as it is. An
                // unknown id throws KeyNotFoundException at the lookup above.
                if (run.EndTimeUtc == null)
                {
                    Runs[mcRunId] = Row(mcRunId, run, true);
                }
                return Task.CompletedTask;
            }

            /// <summary>
            /// Copies the run together with its own cancel flag; used for every read.
            /// </summary>
            private static MeterCheckRun Row(MeterCheckRun r) => Row(r.McRunId, r, r.CancelRequested);

            /// <summary>
            /// Passes every column to the constructor in order. The id and cancel flag come from
            /// the arguments so that a row can take a new id or cancel state.
            /// </summary>
            private static MeterCheckRun Row(long id, MeterCheckRun r, bool? cancelRequested) =>
                new MeterCheckRun(id, r.SerialNumber, r.State, r.StartTimeUtc, r.EstimatedRunTimeSec, r.EndTimeUtc, r.ErrorCode,
                    r.StepResultJson, r.PhaseResultJson, r.CurrentStep, cancelRequested, r.StartGridP, r.PowerMode,
                    r.RunModeScheduleId, r.StepScheduleId, r.StepStartUtc, r.StepEndUtc, r.RequestedByUserId);
        }

        /// <summary>
        /// Only UpdateDesiredDeviceSettingsFromJsonPatchTrustedAsync completes; every other member
        /// throws.
        /// </summary>
        internal class DeviceSettings : IDeviceSettingsService
        {
            public Task ApplyNewSiteSoftLimitsToDeviceAsync(string loggedInUserId, string publicSiteId, Watt? exportLimit, VoltAmps? generationLimit, bool treatNullAsUnlimited = true) => throw Unused;
            public Task ApplyNewSiteSoftLimitsToDeviceTrustedAsync(string publicSiteId, Watt? exportLimit, VoltAmps? generationLimit, bool treatNullAsUnlimited = true) => throw Unused;
            public Task<TimeSpan?> GetPowerRateLimitForSiteAsync(string loggedInUserId, string publicSiteId) => throw Unused;
            public Task<TimeSpan?> GetPowerRateLimitForSiteTrustedAsync(string publicSiteId) => throw Unused;
            public Task UpdatePowerChangeRampForSiteAsync(string loggedInUserId, string publicSiteId, TimeSpan rampLimit, string changeId) => throw Unused;
            public Task UpdatePowerChangeRampForSiteTrustedAsync(string publicSiteId, TimeSpan rampLimit, string changeId) => throw Unused;
            public Task UpdateDeviceDesiredSoftwareVersionAsync(string loggedInUserId, string serialNumber, SoftwareSettingsDto targetSoftware) => throw Unused;
            public Task UpdateDesiredDeviceSettingsFromObjectPatchAsync(string loggedInUserId, string serialNumber, object jsonPatch, DeviceSettingsIntent intent = null, bool updateDeviceSettings = true) => throw Unused;
            public Task UpdateDesiredDeviceSettingsFromJsonPatchAsync(string loggedInUserId, string serialNumber, string jsonPatch, DeviceSettingsIntent intent = null, bool updateDeviceSettings = true) => throw Unused;
            /// <summary>
            /// Accepts the patch and does nothing with it.
            /// </summary>
            public Task UpdateDesiredDeviceSettingsFromJsonPatchTrustedAsync(string serialNumber, string jsonPatch, DeviceSettingsIntent intent = null, bool updateDeviceSettings = true) => Task.CompletedTask;
            public Task ResetInverterFirmwareUpdateRetries(string serialNumber) => throw Unused;
            public Task EnsureInverterIsOutOfAgingMode(string serialNumber) => throw Unused;
        }

        /// <summary>
        /// Only schedule creation by serial number and end time updates by user complete; every
        /// other member throws.
        /// </summary>
        internal class Schedules : IScheduleRepository
        {
            /// <summary>
            /// Every request passed to CreateScheduleBySerialNumberAsync, in call order.
            /// </summary>
            public List<CreateScheduleRequestBySerialNumberDto> Created { get; } = new List<CreateScheduleRequestBySerialNumberDto>();

            public Task<Guid> CreateScheduleOnCoordinatorAsync(string userId, CreateScheduleRequestDto req) => throw Unused;
            public Task<Guid> CreateScheduleOnCoordinatorTrustedAsync(string userId, CreateScheduleRequestDto req, bool isNetworkLevel = false) => throw Unused;
            public Task<Guid> CreateScheduleAsync(string userId, CreateScheduleRequestDto req) => throw Unused;
            public Task<Guid> CreateScheduleTrustedAsync(string userId, CreateScheduleRequestDto req, bool isNetworkLevel = false) => throw Unused;
            /// <summary>
            /// Returns a new Guid each call. The request is recorded in the continuation, so it is
            /// in Created once the returned task has been awaited.
            /// </summary>
            public Task<Guid> CreateScheduleBySerialNumberAsync(string userId, CreateScheduleRequestBySerialNumberDto request) => Task.FromResult(Guid.NewGuid()).ContinueWith(t => { Created.Add(request); return t.Result; });
            public Task<Guid> CreateScheduleBySerialNumberTrustedAsync(string userId, string serialNumber, ICreateScheduleRequestDto req, bool isNetworkLevel = false) => throw Unused;
            public Task DeleteScheduleAsync(string userId, string publicSiteId, Guid scheduleId) => throw Unused;
            public Task DeleteScheduleBySnAsync(string userId, string serialNumber, string scheduleId) => throw Unused;
            public Task DeleteScheduleBySnTrustedAsync(string userId, string serialNumber, string scheduleId) => throw Unused;
            public Task<ScheduleDto> GetV1ScheduleAsync(string userId, string publicSiteId, Guid scheduleId) => throw Unused;
            public Task<(IEnumerable<ScheduleDto>, IEnumerable<DailyScheduleDto>)> GetV1SchedulesForSiteOriginalPrimaryAsync(string userId, string publicSiteId, bool includeStale) => throw Unused;
            public Task<(IEnumerable<ScheduleSnDto>, IEnumerable<DailyScheduleSnDto>)> GetSchedulesBySnAsync(string userId, string serialNumber) => throw Unused;
            public Task<IList<PowerModeSchedule>> GetAllPowerModeSchedulesForSerialNumberTrustedAsync(string serialNumber) => throw Unused;
            /// <summary>
            /// Accepted and ignored, so nothing records end time changes.
            /// </summary>
            public Task UpdateScheduleEndTimeAsync(string userId, string serialNumber, string scheduleId, DateTime endTimeUtc) => Task.CompletedTask;
            public Task UpdateScheduleEndTimeTrustedAsync(string serialNumber, string scheduleId, DateTime endTimeUtc) => throw Unused;
        }
    }
}
