using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

#pragma warning disable 1591

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    ///     <para>Grid Safety Parameter(b)	Band Size: 10</para>
    ///     <para>
    ///         This is a generated class based on its Band specification in a JSON csv findable as
    ///         InverterV19As4791.ExtendedBandD
    ///     </para>
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETGridSafetyB : DataBackedBand
    {
        public BandETGridSafetyB() : base(BandForge.GetMetadataFor<BandETGridSafetyB>())
        {
        }

        public BandETGridSafetyB(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETGridSafetyB>())
        {
        }

        public BandETGridSafetyB(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETGridSafetyB>())
        {
        }

        public Frequency PowerFreqFStopChg => GetU16<Frequency>(0, Frequency.Centi);

        /// <summary>
        /// For firmware version 14-17
        /// </summary>
        public Frequency PowerFreqFStopTransition => GetU16<Frequency>(2, Frequency.Centi);

        /// <summary>
        /// For firmware version 14-17
        /// </summary>
        public bool PowerAndFrequencyCurveEnabled2 => GetBool(GetU16(4), 1, 0, true);
    }
}
