/*
 * Reports the current DRED mode and whether the device is subscribed, as two settable properties.
 */
using Quanotia.Contracts.Dred;
using DredMode = Quanotia.Contracts.Dred.DredMode;

namespace Quanotia.Contracts.Telemetry
{
    public class DredTelemetry
    {
        public DredTelemetry(){}

        public DredMode Mode { get; set; }

        public bool Subscribed { get; set; }
    }
}
