using System.CodeDom.Compiler;
using Quanotia.Contracts.Batteries.PylonLV;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon93 : DataBackedBand, IBandPylonPackIndex
    {
        public BandPylon93() : base(BandForge.GetMetadataFor<BandPylon93>(), false)
        {
        }

        public BandPylon93(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon93>())
        {
        }

        public BandPylon93(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon93>())
        {
        }

        public byte PackIndexUnadjusted
        {
            get { return GetU8(0); }
        }

        public string Serial
        {
            get { return GetBufS(1, 16, StringProcessors.GoodweDecode); }
        }

        public virtual int PackIndex
        {
            get { return PackIndexUnadjusted - 2; }
        }
    }
}
