/*
 * Pairs a channel number with its current readings and no other quantities.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry {
    public class MeterChannelCurrentOnly {
        public int ChannelId { get; set; }

        public AvgMinMax Current { get; set; }
    }
}
