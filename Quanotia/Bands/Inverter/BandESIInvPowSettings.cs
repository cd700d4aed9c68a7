namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESIInvPowSettings : DataBackedBand {
        public BandESIInvPowSettings() : base(BandForge.GetMetadataFor<BandESIInvPowSettings>(), false) {}
        public BandESIInvPowSettings(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESIInvPowSettings>()) {}
        public BandESIInvPowSettings(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESIInvPowSettings>()) {}

        public decimal RangeRealPowerAdjust { get { var value = GetU16(0) * 0.01M; return value;  } }
        public ushort RangeReactPowerAdjust { get { var value = GetU16(2); return value;  } }
    }
}
