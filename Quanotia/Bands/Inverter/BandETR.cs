using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

#pragma warning disable 1591

namespace Quanotia.Bands.Inverter
{

    /// <summary>
    /// <para>Relay Commands	Band Size: 50</para>
    /// <para>This is a generated class based on its Band specification in a JSON csv findable as InverterV19As4791.RelayCommands</para>
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETR : DataBackedBand
    {
        public BandETR() :
            base(BandForge.GetMetadataFor<BandETR>())
        {
        }

        public BandETR(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandETR>())
        {
        }

        public BandETR(String encodedBytes) :
            base(encodedBytes, BandForge.GetMetadataFor<BandETR>())
        {
        }

        /// <summary>
        /// 0：feed power is enable
        /// 1：feed power is disable
        /// </summary>
        public bool HardwareFeedPowerDisable => GetBool(GetU16(0), 1, 0);
    }
}
