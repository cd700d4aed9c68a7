using System.CodeDom.Compiler;
using StringProcessors = Quanotia.Bands.StringProcessors;

namespace Quanotia.Bands.Inverter {
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESEco : DataBackedBand {
        public BandESEco() : base(BandForge.GetMetadataFor<BandESEco>(), false) {
        }
        public BandESEco(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESEco>()) {
        }
        public BandESEco(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESEco>()) {
        }
        
    }
}
