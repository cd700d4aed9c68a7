/*
 * Immutable pair of an InverterModeValue and an integer PowerW, both set once by the constructor.
 */
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.Api.Settings
{
    public class InverterModePair
    {
        public InverterModePair(InverterModeValue mode, int powerW)
        {
            Mode = mode;
            PowerW = powerW;
        }

        public InverterModeValue Mode { get; }
        public int PowerW { get; }
    }
}
