namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESMDred : DataBackedBand {
        public BandESMDred() : base(BandForge.GetMetadataFor<BandESMDred>(), false) {}
        public BandESMDred(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESMDred>()) {}
        public BandESMDred(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESMDred>()) {}

        public ushort DREDcmd { get { var value = GetU16(0); return value;  } }
        public bool DREDSubscribed { get { var value = GetBool<int>(GetU16(6), 1, 0, false); return value;  } }
    }
}
