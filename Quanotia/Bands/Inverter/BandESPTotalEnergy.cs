namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESPTotalEnergy : DataBackedBand {
        public BandESPTotalEnergy() : base(BandForge.GetMetadataFor<BandESPTotalEnergy>(), false) {}
        public BandESPTotalEnergy(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESPTotalEnergy>()) {}
        public BandESPTotalEnergy(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESPTotalEnergy>()) {}

        public Quanotia.Units.WattHour ActiveETtotalSell_R { get { var value = (Quanotia.Units.WattHour)GetU8(0); return value;  } }
        public Quanotia.Units.WattHour ActiveETtotalSell_S { get { var value = (Quanotia.Units.WattHour)GetU8(6); return value;  } }
        public Quanotia.Units.WattHour ActiveETtotalSell_T { get { var value = (Quanotia.Units.WattHour)GetU8(12); return value;  } }
        public Quanotia.Units.WattHour ActiveETtotalSell_Total { get { var value = (Quanotia.Units.WattHour)GetU8(18); return value;  } }
        public Quanotia.Units.WattHour ActiveEtotalBuy_R { get { var value = (Quanotia.Units.WattHour)GetU8(24); return value;  } }
        public Quanotia.Units.WattHour ActiveEtotalBuy_S { get { var value = (Quanotia.Units.WattHour)GetU8(30); return value;  } }
        public Quanotia.Units.WattHour ActiveEtotalBuy_T { get { var value = (Quanotia.Units.WattHour)GetU8(36); return value;  } }
        public Quanotia.Units.WattHour ActiveEtotalBuy_Total { get { var value = (Quanotia.Units.WattHour)GetU8(42); return value;  } }
    }
}
