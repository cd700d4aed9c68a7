namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESRHWFeedPower : DataBackedBand {
        public BandESRHWFeedPower() : base(BandForge.GetMetadataFor<BandESRHWFeedPower>(), false) {}
        public BandESRHWFeedPower(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESRHWFeedPower>()) {}
        public BandESRHWFeedPower(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESRHWFeedPower>()) {}

        public bool HardwareFeedPowerDisable { get { var value = GetBool<int>(GetU16(0), 1, 0, false); return value;  } }
    }
}
