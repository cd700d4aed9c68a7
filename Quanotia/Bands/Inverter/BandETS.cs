using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

#pragma warning disable 1591

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    ///     <para>Sale	Band Size: 130</para>
    ///     <para>
    ///         This is a generated class based on its Band specification in a JSON csv findable as
    ///         InverterV19As4791.SecuritiesBand
    ///     </para>
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETS : DataBackedBand
    {
        public BandETS() : base(BandForge.GetMetadataFor<BandETS>())
        {
        }

        public BandETS(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETS>())
        {
        }

        public BandETS(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETS>())
        {
        }

        public UInt16 OldMeterProtocol => GetU16(0);
    }
}
