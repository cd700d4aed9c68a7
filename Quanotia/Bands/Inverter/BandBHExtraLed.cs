using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHExtraLed : DataBackedBand
    {
        public BandBHExtraLed()
            :base(BandForge.GetMetadataFor<BandBHExtraLed>(),false) { }

        public BandBHExtraLed(byte[] bytes)
            :base(bytes, BandForge.GetMetadataFor<BandBHExtraLed>()) { }

        public BandBHExtraLed(string encodedBytes)
            :base(encodedBytes,BandForge.GetMetadataFor<BandBHExtraLed>()) { }
    }
}
