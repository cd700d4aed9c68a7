using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    [GeneratedCode("Quanotia.Tools.BandGenerator","1.0.0.0")]
    public class BandBHGridStatus : DataBackedBand
    {
        public BandBHGridStatus() : base(BandForge.GetMetadataFor<BandBHGridStatus>(), false)
        { }

        public BandBHGridStatus(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHGridStatus>()) { }

        public BandBHGridStatus(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHGridStatus>()) { }

        public ExtGridDetailedErr ExtGridDetailedErr => (ExtGridDetailedErr)GetU64(0); /* 64 bit unsigned int! */
        
        public ExtInvDetailedErr ExtInvDetailedErr => (ExtInvDetailedErr)GetU64(8); /* 64 bit unsigned int! */
        
        public ExtInvDetailedStatus ExtInvDetailedStatus => (ExtInvDetailedStatus)GetU64(16); /* 64 bit unsigned int! */
    }
}
