using System;
using System.CodeDom.Compiler;
using Quanotia.Units;
using StringProcessors = Quanotia.Bands.StringProcessors;

namespace Quanotia.Bands.Inverter {
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESH : DataBackedBand {
        public BandESH() : base(BandForge.GetMetadataFor<BandESH>(), false) {
        }
        public BandESH(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESH>()) {
        }
        public BandESH(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESH>()) {
        }

        public Volt LowestFeedingPVVoltage => this.GetU16<Volt>(0, Volt.Deci);
        public TimeSpan ReconnectTime => GetU16(2, TimeSpan.FromSeconds(1.0));
        public Volt LowLimitGridVoltage => this.GetU16<Volt>(4, Volt.Deci);
        public Volt HighLimitGridVoltage => this.GetU16<Volt>(6, Volt.Deci);
        public Frequency LowLimitGridFrequency => this.GetU16<Frequency>(8, Frequency.Centi);
        public Frequency HighLimitGridFreqency => this.GetU16<Frequency>(10, Frequency.Centi);
    }
}
