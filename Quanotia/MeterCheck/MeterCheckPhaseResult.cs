/*
 * Holds the outcome of a meter test for one phase, pairing the phase character with its
 * orientation and clamp results; the values cannot change after construction.
 */
using Quanotia.Contracts.Bluetooth.MeterTest;

namespace Quanotia.MeterCheck
{
    public class MeterCheckPhaseResult
    {
        public MeterCheckPhaseResult(char phase, TestPhaseResultEnum orientation, TestPhaseResultEnum clamp)
        {
            this.Phase = phase;
            this.Orientation = orientation;
            this.Clamp = clamp;
        }

        public char Phase { get; }
        public TestPhaseResultEnum Orientation { get; }
        public TestPhaseResultEnum Clamp { get; }

        /// <summary>
        /// Passes only when both results are Pass; any other value in either one fails the phase.
        /// </summary>
        public bool DidPhasePass()
        {
            return this.Clamp == TestPhaseResultEnum.Pass && this.Orientation == TestPhaseResultEnum.Pass;
        }
    }
}
