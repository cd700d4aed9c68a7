/*
 * Holds one meter-check run as a row of dbo.MeterCheckRun, with plain properties for the scalar
 * columns. Step and phase results live in private lists that the data layer reads and writes as
 * JSON through StepResultJson and PhaseResultJson. AddStepResult and AddPhaseResult add results in
 * memory, and those results reach the database only through the JSON properties. GetStatus turns
 * the run into a MeterCheckStatus, and the PowerMode string is parsed into an inverter mode enum
 * on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.Bluetooth.MeterTest;
using Quanotia.Contracts.Telemetry;
using Quanotia.Public.Api.Schedule;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.MeterCheck
{
    public class MeterCheckRun
    {
        /// <summary>
        /// Leaves McRunId at 0 and SerialNumber empty; the result lists start empty from their
        /// initializers.
        /// </summary>
        public MeterCheckRun()
        {
            McRunId = 0L;
            SerialNumber = string.Empty;
        }

        /// <summary>
        /// Assigning the two JSON strings goes through their setters, so the result lists are
        /// deserialized here. Property initializers run before this body, so the setters' lists
        /// replace the initial empty ones.
        /// </summary>
        public MeterCheckRun(
            long mcRunId,
            string serialNumber,
            MeterTestStateEnum state,
            DateTime startTimeUtc,
            int? estimatedRunTimeSec,
            DateTime? endTimeUtc,
            MeterTestErrorCode? errorCode,
            string stepResultJson,
            string phaseResultJson,
            int currentStep,
            bool? cancelRequested,
            Watt? startGridP,
            string powerMode,
            string runModeScheduleId,
            string stepScheduleId,
            DateTime? stepStartUtc,
            DateTime? stepEndUtc,
            string requestedByUserId
        )
        {
            McRunId = mcRunId;
            SerialNumber = serialNumber;
            State = state;
            StartTimeUtc = startTimeUtc;
            EstimatedRunTimeSec = estimatedRunTimeSec;
            EndTimeUtc = endTimeUtc;
            ErrorCode = errorCode;
            StepResultJson = stepResultJson;
            PhaseResultJson = phaseResultJson;
            CurrentStep = currentStep;
            CancelRequested = cancelRequested;
            StartGridP = startGridP;
            PowerMode = powerMode;
            RunModeScheduleId = runModeScheduleId;
            StepScheduleId = stepScheduleId;
            StepStartUtc = stepStartUtc;
            StepEndUtc = stepEndUtc;
            RequestedByUserId = requestedByUserId;
        }

        public long McRunId { get; private set; }
        public string SerialNumber { get; private set; }
        public MeterTestStateEnum State { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public int? EstimatedRunTimeSec { get; set; }
        public DateTime? EndTimeUtc { get; set; }
        public MeterTestErrorCode? ErrorCode { get; set; }
        public int CurrentStep { get; set; }
        /// <summary>
        /// Settable only through the constructor or row mapping; UpdateMeterCheckRun never writes
        /// it, while CancelRun sets it in the database.
        /// </summary>
        public bool? CancelRequested { get; private set; }
        public Watt? StartGridP { get; set; }
        public string PowerMode { get; set; }
        public string RunModeScheduleId { get; set; }
        public string StepScheduleId { get; set; }
        public DateTime? StepStartUtc { get; set; }
        public DateTime? StepEndUtc { get; set; }
        public string RequestedByUserId { get; set; }

        //helper methods
        public MeterCheckStatus GetStatus()
        {
            // Passes the live step list, and the live phase list unless GetPhaseResults
            // substitutes its placeholder, so later AddStepResult calls also show up in the
            // returned status.
            return new MeterCheckStatus(McRunId, SerialNumber, State, StartTimeUtc,
                EstimatedRunTimeSec, EndTimeUtc, ErrorCode, GetStepResults(), GetPhaseResults());
        }

        public InverterModeValue GetInverterPowerMode()
        {
            // Enum.TryParse here is case-sensitive, and a null PowerMode also fails, so either
            // case ends in the exception.
            if (!Enum.TryParse(PowerMode, out InverterModeValue inverterModeValue))
            {
                throw new Exception($"Provided inverter power mode '{PowerMode}' is not supported.");
            }

            return inverterModeValue;
        }

        public InverterModeValuePublic GetInverterPowerModePublic()
        {
            if (!Enum.TryParse(PowerMode, out InverterModeValuePublic inverterModeValue))
            {
                throw new Exception($"Provided inverter power mode '{PowerMode}' is not supported.");
            }

            return inverterModeValue;
        }

        //step Results
        List<MeterCheckStepResult> StepResults { get; set; } = new List<MeterCheckStepResult>();

        public string StepResultJson
        {
            // An empty list serializes to null, so a run with no results stores NULL. Assigning
            // null back yields a fresh empty list, which keeps the round trip stable.
            get => StepResults.Any()
                ? JsonConvert.SerializeObject(StepResults, Serialization.QuanotiaFormattedJsonSettings)
                : null;
            set
            {
                if (value == null)
                {
                    StepResults = new List<MeterCheckStepResult>();
                }
                else
                {
                    StepResults = JsonConvert.DeserializeObject<List<MeterCheckStepResult>>(value,
                        Serialization.QuanotiaFormattedJsonSettings);
                }
            }
        }

        public List<MeterCheckStepResult> GetStepResults()
        {
            return StepResults;
        }

        public void AddStepResult(MeterCheckStepResult stepResult)
        {
            StepResults.Add(stepResult);
        }

        //Phase Results        
        List<MeterCheckPhaseResult> PhaseResults { get; set; } = new List<MeterCheckPhaseResult>();

        public string PhaseResultJson
        {
            get => PhaseResults.Any()
                ? JsonConvert.SerializeObject(PhaseResults, Serialization.QuanotiaFormattedJsonSettings)
                : null;
            set
            {
                if (value == null)
                {
                    PhaseResults = new List<MeterCheckPhaseResult>();
                }
                else
                {
                    PhaseResults = JsonConvert.DeserializeObject<List<MeterCheckPhaseResult>>(value,
                        Serialization.QuanotiaFormattedJsonSettings);
                }
            }
        }

        /// <summary>
        /// The placeholder list is built on each call and not stored, so PhaseResultJson stays null
        /// and AddPhaseResult does not change it. Faulted and Cancelled runs return their empty
        /// list as is.
        /// </summary>
        public List<MeterCheckPhaseResult> GetPhaseResults()
        {
            //if the test ended but there's no phaseresult (happens when SetSupplyLoadBalance never worked), assume phase A failed
            if (EndTimeUtc.HasValue
                && !PhaseResults.Any()
                && State != MeterTestStateEnum.Faulted && State != MeterTestStateEnum.Cancelled)
            {
                return new List<MeterCheckPhaseResult>()
                {
                    new MeterCheckPhaseResult('1', TestPhaseResultEnum.Fail, TestPhaseResultEnum.Fail)
                };
            }

            return PhaseResults;
        }

        public void AddPhaseResult(MeterCheckPhaseResult phaseResult)
        {
            PhaseResults.Add(phaseResult);
        }

        /// <summary>
        /// Configuring counts as running, as in MeterCheckStatus.IsRunning.
        /// </summary>
        public bool IsRunning()
        {
            return State == MeterTestStateEnum.Running || State == MeterTestStateEnum.Configuring;
        }
    }
}
