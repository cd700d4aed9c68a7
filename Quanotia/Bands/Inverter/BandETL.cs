using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETL : DataBackedBand
    {
        public BandETL() : base(BandForge.GetMetadataFor<BandETL>(), false)
        {
        }

        public BandETL(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETL>())
        {
        }

        public BandETL(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETL>())
        {
        }

        /// <summary>
        ///  Active day energy(0.01kWh) 
        /// Modbus Address: 0x9500 in Inverter memory table
        /// </summary>
        public WattHour ActiveETotalSellR => GetU48<WattHour>(0, 0.01m *WattHour.Kilo);

        /// <summary>
        ///  Active day energy(0.01kWh) 
        /// Modbus Address: 0x9503 in Inverter memory table
        /// </summary>
        public WattHour ActiveETotalSellS => GetU48<WattHour>(6, 0.01m * WattHour.Kilo);

        /// <summary>
        ///  Active day energy(0.01kWh) 
        /// Modbus Address: 0x9506 in Inverter memory table
        /// </summary>
        public WattHour ActiveETotalSellT => GetU48<WattHour>(12, 0.01m * WattHour.Kilo);

        /// <summary>
        ///  Active day energy(0.01kWh) 
        /// Modbus Address: 0x9509 in Inverter memory table
        /// </summary>
        public WattHour ActiveETotalSellTotal => GetU48<WattHour>(18, 0.01m * WattHour.Kilo);

        /// <summary>
        ///  Active day energy(0.01kWh) 
        /// Modbus Address: 0x950C in Inverter memory table
        /// </summary>
        public WattHour ActiveETotalBuyR => GetU48<WattHour>(24, 0.01m * WattHour.Kilo);

        /// <summary>
        ///  Active day energy(0.01kWh) 
        /// Modbus Address: 0x950F in Inverter memory table
        /// </summary>
        public WattHour ActiveETotalBuyS => GetU48<WattHour>(30, 0.01m * WattHour.Kilo);

        /// <summary>
        ///  Active day energy(0.01kWh) 
        /// Modbus Address: 0x9512 in Inverter memory table
        /// </summary>
        public WattHour ActiveETotalBuyT => GetU48<WattHour>(36, 0.01m * WattHour.Kilo);

        /// <summary>
        ///  Active day energy(0.01kWh) 
        /// Modbus Address: 0x9515 in Inverter memory table
        /// </summary>
        public WattHour ActiveETotalBuyTotal => GetU48<WattHour>(42, 0.01m * WattHour.Kilo);
    }
}
