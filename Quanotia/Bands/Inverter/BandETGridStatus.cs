using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

#pragma warning disable 1591

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    ///     <para>Extended Band to report detailed data of log book for extended error code	Band Size: 24</para>
    ///     <para>
    ///         This is a generated class based on its Band specification in a JSON csv findable as
    ///         InverterV19As4791.NominalBandB
    ///     </para>
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETGridStatus : DataBackedBand
    {
        public BandETGridStatus() : base(BandForge.GetMetadataFor<BandETGridStatus>())
        {
        }

        public BandETGridStatus(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETGridStatus>())
        {
        }

        public BandETGridStatus(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETGridStatus>())
        {
        }

        public ExtGridDetailedErr ExtGridDetailedErr => (ExtGridDetailedErr)GetU64(0);

        public ExtInvDetailedErr ExtInvDetailedErr => (ExtInvDetailedErr)GetU64(8);

        public ExtInvDetailedStatus ExtInvDetailedStatus => (ExtInvDetailedStatus)GetU64(16);
    }
}
