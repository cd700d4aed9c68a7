using System;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// ESG Inverter Control Parameters
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGBattControl : DataBackedBand
    {
        public BandESGBattControl()
            : base(BandForge.GetMetadataFor<BandESGBattControl>(), false)
        {
        }

        public BandESGBattControl(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGBattControl>())
        {
        }

        public BandESGBattControl(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGBattControl>())
        {
        }

        // Battery Control Parameters

        /// <summary>
        /// BMS or BMU Version
        /// </summary>
        public UInt16 BMSVersion { get { return GetU16(0); } }

        /// <summary>
        /// Battery Strings Wired in Parallel
        /// </summary>
        public UInt16 BattStringsW { get { return GetU16(2); } }

        /// <summary>
        /// Battery Charge Voltage Max
        /// </summary>
        public Quanotia.Units.Volt WBMSBatChargeVMax { get { return GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Battery Charge Current Max
        /// </summary>
        public Quanotia.Units.Ampere WBMSBatChargeIMax { get { return GetU16<Quanotia.Units.Ampere>(6, Quanotia.Units.Ampere.Deci); } }

        /// <summary>
        /// Battery Discharge Voltage Minimum
        /// </summary>
        public Quanotia.Units.Volt WBMSBatDisChargeVMin { get { return GetU16<Quanotia.Units.Volt>(8, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Battery Discharge Current Max
        /// </summary>
        public Quanotia.Units.Ampere WBMSBatDisChargeIMax { get { return GetU16<Quanotia.Units.Ampere>(10, Quanotia.Units.Ampere.Deci); } }

        /// <summary>
        /// Battery Pack Voltage
        /// </summary>
        public Quanotia.Units.Volt WBMSBatVoltage { get { return GetU16<Quanotia.Units.Volt>(12, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Battery Pack Current (-Ve Charging, +Ve Discharging)
        /// </summary>
        public Quanotia.Units.Ampere WBMSBatCurrent { get { return GetS16<Quanotia.Units.Ampere>(14, Quanotia.Units.Ampere.Deci); } }

        /// <summary>
        /// Battery SOC
        /// </summary>
        public Decimal WBMSBatSOC { get { return GetU16(16) * 0.01m; } }

        /// <summary>
        /// Battery SOH
        /// </summary>
        public Decimal WBMSBatSOH { get { return GetU16(18) * 0.01m; } }

        /// <summary>
        /// Battery Temperature
        /// </summary>
        public Quanotia.Units.Celsius WBMSBatTemperature { get { return GetS16<Quanotia.Units.Celsius>(20, Quanotia.Units.Celsius.Deci); } }

        /// <summary>
        /// BMS Warning Information
        /// </summary>
        public Quanotia.Contracts.Telemetry.BMSWarningCodeET BMSWarningCode { get { return (Quanotia.Contracts.Telemetry.BMSWarningCodeET)(UInt16)GetU32(22); } }

        /// <summary>
        /// BMS Alarm Information
        /// </summary>
        public Quanotia.Contracts.Telemetry.BMSAlarmCodeET BMSAlarmCode { get { return (Quanotia.Contracts.Telemetry.BMSAlarmCodeET)(UInt16)GetU32(26); } }

        /// <summary>
        /// Battery Status
        /// </summary>
        public Quanotia.Contracts.Telemetry.BMSStatusCodeET BMSStatusW { get { return (Quanotia.Contracts.Telemetry.BMSStatusCodeET)GetU16(30); } }

        /// <summary>
        /// EBMS Communications Loss Disable
        /// </summary>
        public Boolean EBMSCommLossDisable { get { return GetBool<int>(GetU16(32), 1, 0, false); } }

        /// <summary>
        /// BMS Battery String Rated Voltage
        /// </summary>
        public Quanotia.Units.Volt BMSBatteryStringRateVoltage { get { return GetU16<Quanotia.Units.Volt>(34, Quanotia.Units.Volt.Deci); } }
    }
}
