using System;
using System.Linq;
using Quanotia;

namespace Quanotia.Bands.Batteries
{
    // This is not to be edited, it is a generated file from Quanotia.Tools.BandGenerator
    // must be cautious that changing an existing band will have a high risk of breaking logs

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVFWBlock : Quanotia.Bands.DataBackedBand
    {
        public BandHVFWBlock() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWBlock>(), false)
        {
        }

        public BandHVFWBlock(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWBlock>())
        {
        }

        public BandHVFWBlock(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWBlock>())
        {
        }

        
        public UInt16 BlockNumber => GetU16(0);

        public byte[] BlockData => GetRaw(2, 128).ToArray();

        public UInt16 BlockCRC => GetU16(130);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVFWCRC : Quanotia.Bands.DataBackedBand
    {
        public BandHVFWCRC() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWCRC>(), false)
        {
        }

        public BandHVFWCRC(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWCRC>())
        {
        }

        public BandHVFWCRC(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWCRC>())
        {
        }

        
        public UInt16 FirmwareCRC => GetU16(0);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVFWSize : Quanotia.Bands.DataBackedBand
    {
        public BandHVFWSize() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWSize>(), false)
        {
        }

        public BandHVFWSize(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWSize>())
        {
        }

        public BandHVFWSize(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWSize>())
        {
        }

        
        public UInt32 FirmwareSize => GetU32(0);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVFWStart : Quanotia.Bands.DataBackedBand
    {
        public BandHVFWStart() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWStart>(), false)
        {
        }

        public BandHVFWStart(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWStart>())
        {
        }

        public BandHVFWStart(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWStart>())
        {
        }

        
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVFWState : Quanotia.Bands.DataBackedBand
    {
        public BandHVFWState() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWState>(), false)
        {
        }

        public BandHVFWState(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWState>())
        {
        }

        public BandHVFWState(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandHVFWState>())
        {
        }

        
        public Contracts.Telemetry.PylonHVFirmwareUpdateState FWUpdateState => (Contracts.Telemetry.PylonHVFirmwareUpdateState)GetU16(0);
    }
}
