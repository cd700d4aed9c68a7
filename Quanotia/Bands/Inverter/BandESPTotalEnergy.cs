namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESPTotalEnergy : DataBackedBand {
        public BandESPTotalEnergy() : base(BandForge.GetMetadataFor<BandESPTotalEnergy>(), false) {}
        public BandESPTotalEnergy(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESPTotalEnergy>()) {}
        public BandESPTotalEnergy(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESPTotalEnergy>()) {}

        public Quanotia.Units.WattHour ActiveETtotalSell_R { get { var value = GetU48<Quanotia.Units.WattHour>(0, 0.01M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public Quanotia.Units.WattHour ActiveETtotalSell_S { get { var value = GetU48<Quanotia.Units.WattHour>(6, 0.01M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public Quanotia.Units.WattHour ActiveETtotalSell_T { get { var value = GetU48<Quanotia.Units.WattHour>(12, 0.01M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public Quanotia.Units.WattHour ActiveETtotalSell_Total { get { var value = GetU48<Quanotia.Units.WattHour>(18, 0.01M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public Quanotia.Units.WattHour ActiveEtotalBuy_R { get { var value = GetU48<Quanotia.Units.WattHour>(24, 0.01M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public Quanotia.Units.WattHour ActiveEtotalBuy_S { get { var value = GetU48<Quanotia.Units.WattHour>(30, 0.01M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public Quanotia.Units.WattHour ActiveEtotalBuy_T { get { var value = GetU48<Quanotia.Units.WattHour>(36, 0.01M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public Quanotia.Units.WattHour ActiveEtotalBuy_Total { get { var value = GetU48<Quanotia.Units.WattHour>(42, 0.01M * Quanotia.Units.WattHour.Kilo); return value;  } }
    }
}
