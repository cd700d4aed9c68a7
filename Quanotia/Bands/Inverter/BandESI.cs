using System.CodeDom.Compiler;
using StringProcessors = Quanotia.Bands.StringProcessors;

namespace Quanotia.Bands.Inverter {
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESI : DataBackedBand {
        public BandESI() : base(BandForge.GetMetadataFor<BandESI>(), false) {
        }
        public BandESI(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESI>()) {
        }
        public BandESI(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESI>()) {
        }

        public decimal RangeRealPowerAdjust => GetU16(0) * 0.01m; // Apply fraction 0.01
        public ushort RangeReactPowerAdjust => GetU16(2);
        
    }
}
