using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2TimeInfoRegister : DataBackedBand
    {
        public BandH2TimeInfoRegister() : base(BandForge.GetMetadataFor<BandH2TimeInfoRegister>(), false)
        {
        }
        public BandH2TimeInfoRegister(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandH2TimeInfoRegister>())
        {
        }
        public BandH2TimeInfoRegister(string encodedBytes) : 
            base(encodedBytes, BandForge.GetMetadataFor<BandH2TimeInfoRegister>())
        {
        }
        public ushort Year => GetU16(0);
        public ushort Month => GetU16(2);
        public ushort Day => GetU16(4);
        public ushort Hour => GetU16(6);
        public ushort Minute => GetU16(8);
        public ushort Second => GetU16(10);
    }
}
