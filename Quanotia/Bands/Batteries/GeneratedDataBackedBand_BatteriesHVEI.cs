using System;
using System.Linq;
using Quanotia;

namespace Quanotia.Bands.Batteries
{
    // This is not to be edited, it is a generated file from Quanotia.Tools.BandGenerator
    // must be cautious that changing an existing band will have a high risk of breaking logs

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVEI : Quanotia.Bands.DataBackedBand, IBandHVEI
    {
        public BandHVEI() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandHVEI>(), false)
        {
        }

        public BandHVEI(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVEI>())
        {
        }

        public BandHVEI(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVEI>())
        {
        }

        
        public string ManufacturersName => GetBufS(0, 10, StringProcessors.PylonHVDecode);

        public string DeviceCode => GetBufS(10, 10, StringProcessors.PylonHVDecode);

        public UInt16 VersionNumber => GetU16(20);

        public UInt16 InternalVersionNumber => GetU16(22);

        public UInt16 NumberOfPiles => GetU16(24);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVEI10 : Quanotia.Bands.DataBackedBand, IBandHVEI
    {
        public BandHVEI10() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandHVEI10>(), false)
        {
        }

        public BandHVEI10(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVEI10>())
        {
        }

        public BandHVEI10(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVEI10>())
        {
        }

        
        public string ManufacturersName => GetBufS(0, 10, StringProcessors.PylonHVDecode);

        public string DeviceCode => GetBufS(10, 10, StringProcessors.PylonHVDecode);

        public UInt16 VersionNumber => GetU16(20);

        public UInt16 InternalVersionNumber => GetU16(22);

        public UInt16 NumberOfPiles => GetU16(24);

        public Quanotia.Units.Capacity RatedBatteryCapacity => GetU16<Quanotia.Units.Capacity>(26, Quanotia.Units.Capacity.Unit);
    }
}
