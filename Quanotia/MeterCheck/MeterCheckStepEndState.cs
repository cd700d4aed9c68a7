/*
 * Holds whether a test step finished, together with inverter and grid power values, either of
 * which may be absent.
 */
using Quanotia.Units;

namespace Quanotia.MeterCheck
{
    public class MeterCheckStepEndState
    {
        public MeterCheckStepEndState(bool stepComplete, Watt? inverterP, Watt? gridP)
        {
            StepComplete = stepComplete;
            InverterP = inverterP;
            GridP = gridP;
        }

        public bool StepComplete { get; set; }
        public Watt? InverterP { get; set; }
        public Watt? GridP { get; set; }
    }
}
