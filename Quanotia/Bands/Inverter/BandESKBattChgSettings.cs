namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESKBattChgSettings : DataBackedBand {
        public BandESKBattChgSettings() : base(BandForge.GetMetadataFor<BandESKBattChgSettings>(), false) {}
        public BandESKBattChgSettings(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESKBattChgSettings>()) {}
        public BandESKBattChgSettings(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESKBattChgSettings>()) {}

        public decimal BattStartChgSoc { get { var value = GetU16(0) * 0.01M; return value;  } }
        public decimal BattStopChgSoc { get { var value = GetU16(2) * 0.01M; return value;  } }
        public ushort GoodWeActiveEnable { get { var value = GetU16(4); return value;  } }
    }
}
