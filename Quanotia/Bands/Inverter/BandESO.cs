using System;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter
{
    // GENERATED EXCLUSIVELY BY THE QUANOTIA BAND GENERATOR
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESO : DataBackedBand
    {
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESO() : 
            base(BandForge.GetMetadataFor<BandESO>(), false)
        {
                
            }
            
        /// <summary>
        /// Generated constructor
        /// </summary>
        /// <param name="bytes"></param>
        public BandESO(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandESO>())
        {
                
        }
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESO(string encodedBytes) :
            base(encodedBytes, BandForge.GetMetadataFor<BandESO>())
        {
                
        }

        /// <summary>
        /// Generated Parameter 'MeterSoftwareVersion'
        /// </summary>
        public UInt16 MeterSoftwareVersion { get { return GetU16(0); } }

    }
}
