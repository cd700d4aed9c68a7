using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon4F : DataBackedBand
    {
        public BandPylon4F() : base(BandForge.GetMetadataFor<BandPylon4F>(), false)
        {
        }

        public BandPylon4F(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon4F>())
        {
        }

        public BandPylon4F(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon4F>())
        {
        }

        public byte CommVersion
        {
            get { return GetU8(0); }
        }
    }
}
