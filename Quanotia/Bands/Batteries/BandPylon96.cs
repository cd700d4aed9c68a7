using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon96 : DataBackedBand
    {
        public BandPylon96() : base(BandForge.GetMetadataFor<BandPylon96>(), false)
        {
        }

        public BandPylon96(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon96>())
        {
        }

        public BandPylon96(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon96>())
        {
        }

        public byte PackIndexUnadjusted
        {
            get { return GetU8(0); }
        }

        public ushort ManufacturerVerson
        {
            get { return GetU16(1); }
        }

        public uint MainlineVersion
        {
            get { return GetU24(3); }
        }
    }
}
