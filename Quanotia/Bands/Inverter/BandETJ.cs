using Quanotia.Contracts;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

//< auto - generated >

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// 0x7000 ET Protocol 1 info
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETJ : DataBackedBand
    {
        /// <summary>
        /// Create a Band with default values.
        /// </summary>
        public BandETJ() : base(BandForge.GetMetadataFor<BandETJ>(), false)
        {
        }

        /// <summary>
        /// Decode bytes into Band
        /// </summary>
        public BandETJ(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETJ>()) { }

        /// <summary>
        /// Decode a string into Band
        /// </summary>
        public BandETJ(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETJ>()) { }
        /// <summary>
        /// BMS version, 0 ~ 8
        /// </summary>
        public ushort BMSVersion => GetU16(0);

        /// <summary>
        /// Series battery
        /// </summary>
        public ushort BattStrings => GetU16(2);

        /// <summary>
        /// BMS maximum charge voltage
        /// </summary>
        public Volt WBMSBatChargeVMax => GetU16<Volt>(4, Volt.Deci);

        /// <summary>
        /// BMS maximum charge current
        /// </summary>
        public Ampere WBMSBatChargeIMax => GetU16<Ampere>(6, Ampere.Deci);

        /// <summary>
        /// BMS minimum discharge voltage
        /// </summary>
        public Volt WBMSBatDisChargeVMin => GetU16<Volt>(8, Volt.Deci);

        /// <summary>
        /// BMS maximum discharge current
        /// </summary>
        public Ampere WBMSBatDisChargeIMax => GetU16<Ampere>(10, Ampere.Deci);

        /// <summary>
        /// BMS detection voltage
        /// </summary>
        public Volt WBMSBatVoltage => GetU16<Volt>(12, Volt.Deci);

        /// <summary>
        /// BMS measured current
        /// </summary>
        public Ampere WBMSBatCurrent => GetS16<Ampere>(14, Ampere.Deci);

        /// <summary>
        /// BMS measured SOC(%),Conversion: DecimalValue = BMSBatVoltage * 0.01
        /// </summary>
        public decimal WBMSBatSOC => (decimal)GetU16(16) * 0.01m;

        /// <summary>
        /// BMS measured SOH(%),Conversion: DecimalValue = BMSBatVoltage * 0.01
        /// </summary>
        public decimal WBMSBatSOH => (decimal)GetU16(18) * 0.01m;

        /// <summary>
        /// BMS measured temperature
        /// </summary>
        public Celsius WBMSBatTemperature => GetS16<Celsius>(20, Celsius.Deci);

        /// <summary>
        /// BMS warning message
        /// </summary>
        public BMSWarningCodeET BMSWarningCode => (BMSWarningCodeET)(ushort)GetU32(22);

        /// <summary>
        /// BMS alarm information
        /// </summary>
        public BMSAlarmCodeET BMSAlarmCode => (BMSAlarmCodeET)(ushort)GetU32(26);

        /// <summary>
        /// Running state of the BMS
        /// </summary>
        public BMSStatusCodeET BMSStatus => (BMSStatusCodeET)GetU16(30);
    }
}
