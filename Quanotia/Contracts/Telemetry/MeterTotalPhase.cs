/*
 * Carries readings for one channel id: current, apparent, active and reactive power, and power
 * factor, each as an AvgMinMax.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry
{
    public class MeterTotalPhase {
        public int ChannelId { get; set; }
        
        public AvgMinMax Current { get; set; }
        
        public AvgMinMax ApparentPower { get; set; }
        
        public AvgMinMax ActivePower { get; set; }
        
        public AvgMinMax ReactivePower { get; set; }

        public AvgMinMax PowerFactor { get; set; }
    }
}
