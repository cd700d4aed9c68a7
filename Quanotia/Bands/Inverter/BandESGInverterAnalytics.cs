using System;
using System.CodeDom.Compiler;
using System.Linq;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// ESG Inverter Analytics
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGInverterAnalytics : DataBackedBand
    {
        public BandESGInverterAnalytics()
            : base(BandForge.GetMetadataFor<BandESGInverterAnalytics>(), false)
        {
        }

        public BandESGInverterAnalytics(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGInverterAnalytics>())
        {
        }

        public BandESGInverterAnalytics(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGInverterAnalytics>())
        {
        }

        /// <summary>
        /// Safety authentication error detailed error msg
        /// </summary>
        public Quanotia.Contracts.Telemetry.ExtGridDetailedErr SafetyDetailedErrorMsg { get { return (Quanotia.Contracts.Telemetry.ExtGridDetailedErr)(UInt64)GetU64(0); } }

        /// <summary>
        /// Inverter authentication error detailed error msg
        /// </summary>
        public Quanotia.Contracts.Telemetry.ExtInvDetailedErr InvDetailedErrorMsg { get { return (Quanotia.Contracts.Telemetry.ExtInvDetailedErr)(UInt64)GetU64(8); } }

        /// <summary>
        /// Inverter authentication status detailed status msg
        /// </summary>
        public Quanotia.Contracts.Telemetry.ExtInvDetailedStatus InvDetailedStatusMsg { get { return (Quanotia.Contracts.Telemetry.ExtInvDetailedStatus)(UInt64)GetU64(16); } }
        public Byte[] Reserved0x89BE { get { return GetRaw(24, 12).ToArray(); } }

        /// <summary>
        /// Critical Load Maximum Grid Frequency Within 1 Minute
        /// </summary>
        public Quanotia.Units.Frequency MaxGridFreqWithin1Min { get { return GetU16<Quanotia.Units.Frequency>(36, Quanotia.Units.Frequency.Centi); } }

        /// <summary>
        /// Critical Load Minimum Grid Frequency Within 1 Minute
        /// </summary>
        public Quanotia.Units.Frequency MinGridFreqWithin1Min { get { return GetU16<Quanotia.Units.Frequency>(38, Quanotia.Units.Frequency.Centi); } }

        /// <summary>
        /// Critical Load L1 Maximum Grid Voltage Within 1 Minute
        /// </summary>
        public Quanotia.Units.Volt MaxGridVoltageWithin1MinL1 { get { return GetU16<Quanotia.Units.Volt>(40, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Critical Load L1 Minimum Grid Voltage Within 1 Minute
        /// </summary>
        public Quanotia.Units.Volt MinGridVoltageWithin1MinL1 { get { return GetU16<Quanotia.Units.Volt>(42, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Critical Load L2 Maximum Grid Voltage Within 1 Minute
        /// </summary>
        public Quanotia.Units.Volt MaxGridVoltageWithin1MinL2 { get { return GetU16<Quanotia.Units.Volt>(44, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Critical Load L2 Minimum Grid Voltage Within 1 Minute
        /// </summary>
        public Quanotia.Units.Volt MinGridVoltageWithin1MinL2 { get { return GetU16<Quanotia.Units.Volt>(46, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Critical Load L3 Maximum Grid Voltage Within 1 Minute
        /// </summary>
        public Quanotia.Units.Volt MaxGridVoltageWithin1MinL3 { get { return GetU16<Quanotia.Units.Volt>(48, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Critical Load L3 Minimum Grid Voltage Within 1 Minute
        /// </summary>
        public Quanotia.Units.Volt MinGridVoltageWithin1MinL3 { get { return GetU16<Quanotia.Units.Volt>(50, Quanotia.Units.Volt.Deci); } }

        /// <summary>
        /// Maximum Backup Power L1 within 1 Minute
        /// </summary>
        public Quanotia.Units.Watt MaxBackupPowerWithin1MinL1 { get { return GetU32<Quanotia.Units.Watt>(52, Quanotia.Units.Watt.Unit); } }

        /// <summary>
        /// Maximum Backup Power L2 within 1 Minute
        /// </summary>
        public Quanotia.Units.Watt MaxBackupPowerWithin1MinL2 { get { return GetU32<Quanotia.Units.Watt>(56, Quanotia.Units.Watt.Unit); } }

        /// <summary>
        /// Maximum Backup Power L3 within 1 Minute
        /// </summary>
        public Quanotia.Units.Watt MaxBackupPowerWithin1MinL3 { get { return GetU32<Quanotia.Units.Watt>(60, Quanotia.Units.Watt.Unit); } }

        /// <summary>
        /// Maximum TOTAL backup power Within 1 minute
        /// </summary>
        public Quanotia.Units.Watt MaxBackupPowerWithin1MinTotal { get { return GetU32<Quanotia.Units.Watt>(64, Quanotia.Units.Watt.Unit); } }

        /// <summary>
        /// Grid Phase HVRT Event Time Count
        /// </summary>
        public UInt16 GridHvrtEventTimes { get { return GetU16(68); } }

        /// <summary>
        /// Grid Phase LVRT Event Time Count
        /// </summary>
        public UInt16 GridLvrtEventTimes { get { return GetU16(70); } }

        /// <summary>
        /// Inverter Error Msg Record For EMS
        /// </summary>
        public UInt32 InvErrorMsgRecordForEms { get { return GetU32(72); } }

        /// <summary>
        /// Inverter Warning Code Record For EMS
        /// </summary>
        public UInt32 InvWarningCodeRecordForEms { get { return GetU32(76); } }

        /// <summary>
        /// CPLD Warning Record For EMS
        /// </summary>
        public UInt32 InvCpldWarningRecordForEms { get { return GetU32(80); } }
    }
}
