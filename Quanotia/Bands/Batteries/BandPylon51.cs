using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon51 : DataBackedBand
    {
        public BandPylon51() : base(BandForge.GetMetadataFor<BandPylon51>(), false)
        {
        }

        public BandPylon51(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon51>())
        {
        }

        public BandPylon51(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon51>())
        {
        }

        public string DeviceNameRaw
        {
            get { return GetBufS(0, 10, StringProcessors.GoodweDecode); }
        }

        public byte VersionMajor
        {
            get { return GetU8(10); }
        }

        public byte VersionMinor
        {
            get { return GetU8(11); }
        }

        public string ManufacturerRaw
        {
            get { return GetBufS(12, 20, StringProcessors.GoodweDecode); }
        }

        public virtual string DeviceName
        {
            get
            {
                return DeviceNameRaw.TrimEnd('\0', ' ', '-');
            }
        }

        public virtual string Manufacturer
        {
            get
            {
                return ManufacturerRaw.TrimEnd('\0', ' ', '-');
            }
        }
    }
}
