using System;
using System.CodeDom.Compiler;
using System.Linq;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// ESG Inverter BMS data
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGInverterBMS : DataBackedBand
    {
        public BandESGInverterBMS()
            : base(BandForge.GetMetadataFor<BandESGInverterBMS>(), false)
        {
        }

        public BandESGInverterBMS(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGInverterBMS>())
        {
        }

        public BandESGInverterBMS(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGInverterBMS>())
        {
        }

        /// <summary>
        /// DRM Control Bits Status
        /// </summary>
        public Quanotia.Contracts.Telemetry.ETDRMStatus DRMStatus { get { return (Quanotia.Contracts.Telemetry.ETDRMStatus)GetU16(0); } }

        /// <summary>
        /// Reserved 0x9089
        /// </summary>
        public Quanotia.Contracts.Telemetry.FloatBattType Reserved0x9089 { get { return (Quanotia.Contracts.Telemetry.FloatBattType)GetU16(2); } }

        /// <summary>
        /// BMS Status
        /// </summary>
        public Quanotia.Contracts.Telemetry.BMSStatusMasks BMSStatus { get { return (Quanotia.Contracts.Telemetry.BMSStatusMasks)GetU16(4); } }

        /// <summary>
        /// BMS Battery Temperature
        /// </summary>
        public Quanotia.Units.Celsius BMSPackTemperature { get { return GetU16<Quanotia.Units.Celsius>(6, Quanotia.Units.Celsius.Deci); } }

        /// <summary>
        /// BMS Maximum Charge Current
        /// </summary>
        public Quanotia.Units.Ampere BMSChargeImax { get { return GetU16<Quanotia.Units.Ampere>(8, Quanotia.Units.Ampere.Unit); } }

        /// <summary>
        /// BMS maximum discharge current
        /// </summary>
        public Quanotia.Units.Ampere BMSDischargeImax { get { return GetU16<Quanotia.Units.Ampere>(10, Quanotia.Units.Ampere.Unit); } }

        /// <summary>
        /// BMS Error Codes (Low Bits)
        /// </summary>
        public Quanotia.Contracts.Telemetry.BMSAlarmCodeET BMSErrorCodeL { get { return (Quanotia.Contracts.Telemetry.BMSAlarmCodeET)GetU16(12); } }

        /// <summary>
        /// SOC
        /// </summary>
        public Decimal SOC { get { return GetU16(14) * 0.01m; } }

        /// <summary>
        /// SOH
        /// </summary>
        public Decimal BMSSOH { get { return GetU16(16) * 0.01m; } }

        /// <summary>
        /// BMS Strings in Parallel
        /// </summary>
        public UInt16 BMSBatteryStrings { get { return GetU16(18); } }

        /// <summary>
        /// BMS Warning Information (Low Bits)
        /// </summary>
        public Quanotia.Contracts.Telemetry.BMSWarningCodeET BMSWarningCodeL { get { return (Quanotia.Contracts.Telemetry.BMSWarningCodeET)GetU16(20); } }

        /// <summary>
        /// BMS Protocol Code
        /// </summary>
        public Quanotia.Contracts.Telemetry.BMSProtocolCode BMSProtocolCode { get { return (Quanotia.Contracts.Telemetry.BMSProtocolCode)GetU16(22); } }

        /// <summary>
        /// BMS Error Codes (High Bits)
        /// </summary>
        public UInt16 BMSErrorCodeH { get { return GetU16(24); } }

        /// <summary>
        /// BMS Warning Information (High Bits)
        /// </summary>
        public UInt16 BMSWarningCodeH { get { return GetU16(26); } }

        /// <summary>
        /// BMS Software Version
        /// </summary>
        public UInt16 BMSSoftwareVersion { get { return GetU16(28); } }

        /// <summary>
        /// Battery Hardware Version
        /// </summary>
        public UInt16 BatteryHardwareVersion { get { return GetU16(30); } }

        /// <summary>
        /// Battery Max Temperature ID
        /// </summary>
        public UInt16 MaximumCellTempID { get { return GetU16(32); } }

        /// <summary>
        /// Battery Min Temperature ID
        /// </summary>
        public UInt16 MinimumCellTempID { get { return GetU16(34); } }

        /// <summary>
        /// Battery Max Cell Voltage ID
        /// </summary>
        public UInt16 MaximumCellVoltageID { get { return GetU16(36); } }

        /// <summary>
        /// Battery Min Cell Voltage ID
        /// </summary>
        public UInt16 MinimumCellVoltageID { get { return GetU16(38); } }

        /// <summary>
        /// Battery Max Temperature
        /// </summary>
        public Quanotia.Units.Celsius MaximumCellTemp { get { return GetU16<Quanotia.Units.Celsius>(40, Quanotia.Units.Celsius.Deci); } }

        /// <summary>
        /// Battery Min Temperature
        /// </summary>
        public Quanotia.Units.Celsius MinimumCellTemp { get { return GetU16<Quanotia.Units.Celsius>(42, Quanotia.Units.Celsius.Deci); } }

        /// <summary>
        /// Battery Max Cell Voltage
        /// </summary>
        public Quanotia.Units.Volt MaximumCellVoltage { get { return GetU16<Quanotia.Units.Volt>(44, Quanotia.Units.Volt.Milli); } }

        /// <summary>
        /// Battery Min Cell Voltage
        /// </summary>
        public Quanotia.Units.Volt MinimumCellVoltage { get { return GetU16<Quanotia.Units.Volt>(46, Quanotia.Units.Volt.Milli); } }

        /// <summary>
        /// BMS Pass Information 1-32
        /// </summary>
        public Byte[] PassInformation1to32 { get { return GetRaw(48, 64).ToArray(); } }
    }
}
