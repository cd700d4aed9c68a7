/*
 * Reports a meter test's progress and per-phase results, and builds those results from recorded
 * step readings. MeterTestStatusDto is an immutable snapshot; its equality compares start times at
 * whole-second precision and result lists element by element. SinglePhaseResultStatus holds an
 * orientation verdict and a clamp verdict for one phase. FromStepState walks each phase across all
 * steps and counts the readings that match expected power, reversed expected power or zero. It
 * turns those counts into verdicts through From, then reconciles phases 1 and 2 against each other
 * for AC-coupled setups.
 */
namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    using Extensions;
    using NodaTime;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Units;

    public class MeterTestStatusDto : IEquatable<MeterTestStatusDto>
    {
        public MeterTestStatusDto(
            string requestId,
            Duration estimatedTimeRemaining,
            MeterTestStateEnum state,
            MeterTestErrorCode? errorCode,
            Instant? startedUtc, IReadOnlyList<SinglePhaseResultStatus> results)
        {
            // RequestId is the only argument rejected when null; Results and the nullable values
            // may stay null.
            this.RequestId = requestId ?? throw new ArgumentNullException(nameof(requestId));
            this.EstimatedTimeRemaining = estimatedTimeRemaining;
            this.State = state;
            this.ErrorCode = errorCode;
            this.StartedUtc = startedUtc;
            this.Results = results;
        }

        public string RequestId { get; }

        public Duration EstimatedTimeRemaining { get; }

        public MeterTestStateEnum State { get; }

        public MeterTestErrorCode? ErrorCode { get; }

        public Instant? StartedUtc { get; }

        public IReadOnlyList<SinglePhaseResultStatus> Results { get; }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as MeterTestStatusDto);
        }

        public bool Equals(MeterTestStatusDto other)
            {
              if (other == null)
              {
                return false;
              }

              // Results match when both lists are null or both hold equal elements in the same
              // order; one null and one non-null list are unequal.
              bool resultsNull = this.Results == null && other.Results == null;
              bool resultsSame =
                this.Results != null && other.Results != null && this.Results.SequenceEqual(other.Results);
              // Start times are compared in whole Unix seconds, so instants 0.2 s and 0.9 s past
              // the same second count as equal, while a set time never equals an unset one.
              bool startedSame =
                (!this.StartedUtc.HasValue && !other.StartedUtc.HasValue) ||
                (this.StartedUtc.HasValue && other.StartedUtc.HasValue &&
                 this.StartedUtc.Value.ToUnixTimeSeconds() == other.StartedUtc.Value.ToUnixTimeSeconds());

              return this.RequestId == other.RequestId &&
                     (resultsNull || resultsSame) &&
                     startedSame &&
                     this.EstimatedTimeRemaining.Equals(other.EstimatedTimeRemaining) &&
                     this.State == other.State &&
                     this.ErrorCode == other.ErrorCode;
            }

        public override int GetHashCode()
        {
            var hashCode = 142797985;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.RequestId);
            hashCode = hashCode * -1521134295 + this.EstimatedTimeRemaining.GetHashCode();
            hashCode = hashCode * -1521134295 + this.State.GetHashCode();
            hashCode = hashCode * -1521134295 + this.Results.GetSequenceHashCode();
            // The start time is hashed at whole-second precision to match Equals, so objects that
            // Equals treats as equal also get equal hashes.
            hashCode = hashCode * -1521134295 + EqualityComparer<long?>.Default.GetHashCode(this.StartedUtc?.ToUnixTimeSeconds());
            hashCode = hashCode * -1521134295 + this.ErrorCode.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            // A null Results list prints as empty brackets.
            return string.Format(
                "Id: {0}, Eta: {1}, State: {2}, ErrorCode: {3}, Started: {4}, Results: [{5}]",
                this.RequestId, this.EstimatedTimeRemaining, this.State, this.ErrorCode, this.StartedUtc,
                string.Join(", ", this.Results?.Select(x => x.ToString()) ?? new List<string>()));
        }
    }

    public class SinglePhaseResultStatus : IEquatable<SinglePhaseResultStatus>
    {
        public SinglePhaseResultStatus(TestPhaseResultEnum orientation, TestPhaseResultEnum clamp)
        {
            this.Orientation = orientation;
            this.Clamp = clamp;
        }

        public TestPhaseResultEnum Orientation { get; }

        public TestPhaseResultEnum Clamp { get; }

        public override string ToString()
        {
            return string.Format("Orientation: {0}, Clamp/Tap: {1}", this.Orientation, this.Clamp);
        }

        /// <summary>
        /// Pass outranks Fail for each verdict: if both the pass and fail flags are set the result
        /// is Pass, and if neither is set it is Inconclusive.
        /// </summary>
        public static SinglePhaseResultStatus From(
            bool orientationAlreadyPassed,
            bool orientationAlreadyFailed,
            bool clampAlreadyMissing,
            bool clampAlreadyPassed)
        {
            var orientationResult = orientationAlreadyPassed
                ? TestPhaseResultEnum.Pass
                : orientationAlreadyFailed
                    ? TestPhaseResultEnum.Fail
                    : TestPhaseResultEnum.Inconclusive;
            var clampResult = clampAlreadyPassed
                ? TestPhaseResultEnum.Pass
                : clampAlreadyMissing
                    ? TestPhaseResultEnum.Fail
                    : TestPhaseResultEnum.Inconclusive;
            return new SinglePhaseResultStatus(orientationResult, clampResult);
        }

        public static IReadOnlyList<SinglePhaseResultStatus> FromStepState(
            IEnumerable<StepStateDto> steps,
            MeterTestParametersDto parameters)
        {
            var results = new List<SinglePhaseResultStatus>();
            // Without parameters there are no tolerances or thresholds to judge against, so an
            // empty list is returned.
            if (parameters == null)
            {
                return results;
            }

            // The phase count comes from the first step's actual power readings; with no steps or
            // no readings the result is empty. Every step is then indexed on the assumption that
            // it has at least as many phase entries.
            var phaseCount = steps.FirstOrDefault()?.ActualActivePower?.Count();
            if (!phaseCount.HasValue)
            {
                return results;
            }

            foreach (var phase in Enumerable.Range(0, phaseCount.Value))
            {
                // On AC-coupled setups, phases other than 0 must also have matching signs; phase
                // 0, and every phase of other setups, skips the sign check.
                Func<decimal, decimal, bool> sameSignTest = parameters.IsAcCoupled && phase != 0
                    ? new Func<decimal, decimal, bool>(HaveSameSign)
                    : (_, __) => true;

                // A step correlates when its actual power is within PowerCorrelationTolerance of
                // the expected power and passes the sign check. The reversed query applies the
                // same test against the reversed expectation, and enough reversed matches mark the
                // phase's orientation as failed.
                var correlated = steps.Select(x =>
                    sameSignTest(x.ExpectedActivePower[phase].Value, x.ActualActivePower[phase].Value) &&
                    UnitEx.ApproximatelyEqual<Watt>(
                        x.ActualActivePower[phase],
                        x.ExpectedActivePower[phase],
                        parameters.PowerCorrelationTolerance));
                var reversedCorrelated = steps.Select(x =>
                    sameSignTest(x.ExpectedActivePowerReversed[phase].Value, x.ActualActivePower[phase].Value) &&
                    UnitEx.ApproximatelyEqual<Watt>(
                        x.ActualActivePower[phase],
                        x.ExpectedActivePowerReversed[phase],
                        parameters.PowerCorrelationTolerance));
                // A reading counts as zero when it lies within MissingClampThresholdInWatts of 0
                // W.
                var zeroReadings = steps.Select(x =>
                    UnitEx.ApproximatelyEqual<Watt>(
                        x.ActualActivePower[phase],
                        (Watt)0,
                        parameters.MissingClampThresholdInWatts));

                // Orientation needs at least MinNumOfCorrelations matching steps; for example,
                // with a minimum of 3 and steps correlating as yes, no, yes, yes, the phase
                // passes.
                var orientationAlreadyPassed = correlated.Count(x => x) >= parameters.MinNumOfCorrelations;
                var orientationAlreadyFailed = reversedCorrelated.Count(x => x) >= parameters.MinNumOfCorrelations;
                // A single clearly non-zero reading shows the clamp is present, and From lets that
                // pass override any number of zero readings; for example, 3 near-zero steps and 1
                // non-zero step with a minimum of 3 still give Pass.
                var clampAlreadyPassed = zeroReadings.Any(basicallyZero => !basicallyZero);
                var clampAlreadyMissing = zeroReadings.Count(basicallyZero => basicallyZero) >= parameters.MinNumOfCorrelations;

                results.Add(From(orientationAlreadyPassed, orientationAlreadyFailed, clampAlreadyMissing, clampAlreadyPassed));
            }

            // AC-coupled reconciliation reads entries 1 and 2, so such setups need at least three
            // phases. Only the first matching branch applies, so when both clamps are missing
            // neither orientation can be judged.
            if (parameters.IsAcCoupled && results[1].Clamp == TestPhaseResultEnum.Fail && results[2].Clamp == TestPhaseResultEnum.Fail)
            {
                results[1] = new SinglePhaseResultStatus(TestPhaseResultEnum.NotTested, TestPhaseResultEnum.Inconclusive);
                results[2] = new SinglePhaseResultStatus(TestPhaseResultEnum.NotTested, TestPhaseResultEnum.Inconclusive);
            }
            else if (parameters.IsAcCoupled && results[1].Orientation == TestPhaseResultEnum.Fail && results[2].Orientation == TestPhaseResultEnum.Fail)
            {
                results[1] = new SinglePhaseResultStatus(TestPhaseResultEnum.Pass, results[1].Clamp);
                results[2] = new SinglePhaseResultStatus(TestPhaseResultEnum.Fail, results[2].Clamp);
            }
            else if (parameters.IsAcCoupled && results[1].Clamp == TestPhaseResultEnum.Fail && results[2].Clamp != TestPhaseResultEnum.Fail)
            {
                results[2] = new SinglePhaseResultStatus(TestPhaseResultEnum.NotTested, results[2].Clamp);
            }
            else if (parameters.IsAcCoupled && results[1].Clamp != TestPhaseResultEnum.Fail && results[2].Clamp == TestPhaseResultEnum.Fail)
            {
                results[1] = new SinglePhaseResultStatus(TestPhaseResultEnum.NotTested, results[1].Clamp);
            }

            return results;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SinglePhaseResultStatus);
        }

        public bool Equals(SinglePhaseResultStatus other)
        {
            return other != null &&
                   Orientation == other.Orientation &&
                   Clamp == other.Clamp;
        }

        public override int GetHashCode()
        {
            var hashCode = -949460155;
            hashCode = hashCode * -1521134295 + Orientation.GetHashCode();
            hashCode = hashCode * -1521134295 + Clamp.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Zero counts with the negative side: expected 0 or -50 accepts an actual value of 0 or
        /// below, while expected 50 needs an actual value above 0, so 50 against 0 fails.
        /// </summary>
        private static bool HaveSameSign(decimal expected, decimal actual)
        {
            return expected <= decimal.Zero ? actual <= decimal.Zero : actual > decimal.Zero;
        }
    }
}
