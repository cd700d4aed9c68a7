using System;
using System.CodeDom.Compiler;
using StringProcessors = Quanotia.Bands.StringProcessors;

namespace Quanotia.Bands.Inverter {
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESG : DataBackedBand {
        public BandESG() : base(BandForge.GetMetadataFor<BandESG>(), false) {
        }
        public BandESG(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESG>()) {
        }
        public BandESG(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESG>()) {
        }

        public DateTime InverterTimeUtc => GetDateTime(0);
    }
}
