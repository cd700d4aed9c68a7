namespace Quanotia.Bands.Inverter {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESHGridInfo : DataBackedBand {
        public BandESHGridInfo() : base(BandForge.GetMetadataFor<BandESHGridInfo>(), false) {}
        public BandESHGridInfo(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESHGridInfo>()) {}
        public BandESHGridInfo(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESHGridInfo>()) {}

        public Quanotia.Units.Volt LowestFeedingPVVoltage { get { var value = GetU16<Quanotia.Units.Volt>(0, Quanotia.Units.Volt.Deci); return value;  } }
        public System.TimeSpan ReconnectTime { get { var value = GetU16(2, System.TimeSpan.FromSeconds(1.000000d)); return value;  } }
        public Quanotia.Units.Volt LowLimitGridVoltage { get { var value = GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Volt HighLimitGridVoltage { get { var value = GetU16<Quanotia.Units.Volt>(6, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Frequency GridFrequencyLowLimit { get { var value = GetU16<Quanotia.Units.Frequency>(8, Quanotia.Units.Frequency.Centi); return value;  } }
        public Quanotia.Units.Frequency GridFrequencyHighLimit { get { var value = GetU16<Quanotia.Units.Frequency>(10, Quanotia.Units.Frequency.Centi); return value;  } }
    }
}
