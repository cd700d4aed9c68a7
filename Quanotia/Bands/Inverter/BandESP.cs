using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    // GENERATED EXCLUSIVELY BY THE QUANOTIA BAND GENERATOR
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESP : DataBackedBand
    {
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESP() : 
            base(BandForge.GetMetadataFor<BandESP>(), false)
        {
                
            }
            
        /// <summary>
        /// Generated constructor
        /// </summary>
        /// <param name="bytes"></param>
        public BandESP(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandESP>())
        {
                
        }
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESP(string encodedBytes) :
            base(encodedBytes, BandForge.GetMetadataFor<BandESP>())
        {
                
        }

        /// <summary>
        /// Generated Parameter 'ActiveETotalSellR'
        /// </summary>
        public WattHour ActiveETotalSellR { get { return GetU48<WattHour>(0, 0.01M * WattHour.Kilo); } }

        /// <summary>
        /// Generated Parameter 'ActiveETotalSellS'
        /// </summary>
        public WattHour ActiveETotalSellS { get { return GetU48<WattHour>(6, 0.01M * WattHour.Kilo); } }

        /// <summary>
        /// Generated Parameter 'ActiveETotalSellT'
        /// </summary>
        public WattHour ActiveETotalSellT { get { return GetU48<WattHour>(12, 0.01M * WattHour.Kilo); } }

        /// <summary>
        /// Generated Parameter 'ActiveETotalSellTotal'
        /// </summary>
        public WattHour ActiveETotalSellTotal { get { return GetU48<WattHour>(18, 0.01M * WattHour.Kilo); } }

        /// <summary>
        /// Generated Parameter 'ActiveETotalBuyR'
        /// </summary>
        public WattHour ActiveETotalBuyR { get { return GetU48<WattHour>(24, 0.01M * WattHour.Kilo); } }

        /// <summary>
        /// Generated Parameter 'ActiveETotalBuyS'
        /// </summary>
        public WattHour ActiveETotalBuyS { get { return GetU48<WattHour>(30, 0.01M * WattHour.Kilo); } }

        /// <summary>
        /// Generated Parameter 'ActiveETotalBuyT'
        /// </summary>
        public WattHour ActiveETotalBuyT { get { return GetU48<WattHour>(36, 0.01M * WattHour.Kilo); } }

        /// <summary>
        /// Generated Parameter 'ActiveETotalBuyTotal'
        /// </summary>
        public WattHour ActiveETotalBuyTotal { get { return GetU48<WattHour>(42, 0.01M * WattHour.Kilo); } }

    }
}
