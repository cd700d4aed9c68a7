using System.CodeDom.Compiler;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

// ReSharper disable All

namespace Quanotia.Bands.Inverter
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGridStatus
        : DataBackedBand
    {
        public BandESGridStatus() : base(BandForge.GetMetadataFor<BandESGridStatus>(), false)
        {
        }

        public BandESGridStatus(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESGridStatus>())
        {
        }

        public BandESGridStatus(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESGridStatus>())
        {
        }

        public ExtGridDetailedErr ExtGridDetailedErr => (ExtGridDetailedErr)GetU64(0);
        public ExtInvDetailedErr ExtInvDetailedErr => (ExtInvDetailedErr)GetU64(8);
        public ExtInvDetailedStatus ExtInvDetailedStatus => (ExtInvDetailedStatus)GetU64(16);
    }
}
