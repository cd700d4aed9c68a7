/*
 * Carries a run's reported state as built by MeterCheckRun.GetStatus, with step and phase results
 * as lists instead of JSON strings.
 */
using System;
using System.Collections.Generic;
using Quanotia.Contracts.Bluetooth.MeterTest;

namespace Quanotia.MeterCheck
{
    public class MeterCheckStatus
    {
        /// <summary>
        /// Leaves McRunId at 0 and SerialNumber empty; the result lists come from their
        /// initializers.
        /// </summary>
        public MeterCheckStatus()
        {
            McRunId = 0L;
            SerialNumber = string.Empty;
        }

        public MeterCheckStatus(
            long mcRunId,
            string serialNumber,
            MeterTestStateEnum state,
            DateTime startTimeUtc,
            int? estimatedRunTimeSec,
            DateTime? endTimeUtc,
            MeterTestErrorCode? errorCode,
            List<MeterCheckStepResult> stepResults,
            List<MeterCheckPhaseResult> phaseResults
        )
        {
            McRunId = mcRunId;
            SerialNumber = serialNumber;
            State = state;
            StartTimeUtc = startTimeUtc;
            EstimatedRunTimeSec = estimatedRunTimeSec;
            EndTimeUtc = endTimeUtc;
            ErrorCode = errorCode;
            // Null result lists become empty ones, so neither list is null after this constructor;
            // a non-null list is kept as the same instance the caller passed.
            StepResults = stepResults ?? new List<MeterCheckStepResult>();
            PhaseResults = phaseResults ?? new List<MeterCheckPhaseResult>();
        }
        public long McRunId { get; private set; }
        public string SerialNumber { get; private set; }
        public MeterTestStateEnum State { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public int? EstimatedRunTimeSec { get; set; }
        public DateTime? EndTimeUtc { get; set; }
        public MeterTestErrorCode? ErrorCode { get; set; }

        public List<MeterCheckStepResult> StepResults { get; set; } = new List<MeterCheckStepResult>();
        public List<MeterCheckPhaseResult> PhaseResults { get; set; } = new List<MeterCheckPhaseResult>();

        /// <summary>
        /// Configuring counts as running, matching MeterCheckRun.IsRunning.
        /// </summary>
        public bool IsRunning()
        {
            return State == MeterTestStateEnum.Running || State == MeterTestStateEnum.Configuring;
        }
    }
}
