using System;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter
{
    // GENERATED EXCLUSIVELY BY THE QUANOTIA BAND GENERATOR
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESR : DataBackedBand
    {
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESR() : 
            base(BandForge.GetMetadataFor<BandESR>(), false)
        {
                
            }
            
        /// <summary>
        /// Generated constructor
        /// </summary>
        /// <param name="bytes"></param>
        public BandESR(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandESR>())
        {
                
        }
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESR(string encodedBytes) :
            base(encodedBytes, BandForge.GetMetadataFor<BandESR>())
        {
                
        }

        /// <summary>
        /// Generated Parameter 'HardwareFeedPowerDisable'
        /// </summary>
        public Boolean HardwareFeedPowerDisable { get { return GetBool(GetU16(0), 1, 0, false); } }

    }
}
