using System;
using Quanotia.Contracts;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

//< auto - generated >

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Goodwe-ET Protocol 1 config settings
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETI : DataBackedBand
    {
        /// <summary>
        /// Create a Band with default values.
        /// </summary>
        public BandETI() : base(BandForge.GetMetadataFor<BandETI>(), false)
        {
        }

        /// <summary>
        /// Decode bytes into Band
        /// </summary>
        public BandETI(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETI>()) { }

        /// <summary>
        /// Decode a string into Band
        /// </summary>
        public BandETI(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETI>()) { }
        /// <summary>
        /// SOC protection stop(1: stop, 0: no protect)
        /// </summary>
        public bool StopSocProtect => GetBool(GetU16(0), 1, 0, false);

        /// <summary>
        /// Battery float charge voltage
        /// </summary>
        public Volt BattFloatVolt => GetU16<Volt>(2, Volt.Deci);

        /// <summary>
        /// Battery float charge current
        /// </summary>
        public Ampere BattFloatCurr => GetU16<Ampere>(4, Ampere.Deci);

        /// <summary>
        /// Batt mode Float charge hours
        /// </summary>
        public TimeSpan BattToFloatTime => GetU16(6, TimeSpan.FromMinutes(1));

        /// <summary>
        /// Battery type
        /// </summary>
        public FloatBattType BattTypeIndex => (FloatBattType)GetU16(8);

        /// <summary>
        /// Whether DC output
        /// </summary>
        public bool DCVoltOutputKeepBattVoltOn => GetBool(GetU16(12), 1, 0, false);

        /// <summary>
        /// Weighted average charge voltage
        /// </summary>
        public Volt BattAvgChgVolt => GetU16<Volt>(14, Volt.Deci);

        /// <summary>
        /// Weighted average charging hours, 
        /// </summary>
        public TimeSpan BatAvgChgHours => GetU16(16, TimeSpan.FromHours(1));

        /// <summary>
        /// Grid-connected power generation, 1..98, Is the battery network charging, 0:stop ,1, enabled
        /// </summary>
        public bool FeedPowerEnable => GetBool(GetU16(18), 1, 0, false);

        /// <summary>
        /// gridconnected power generation  127..10000
        /// </summary>
        public Watt FeedPowerPara => GetS16<Watt>(20, Watt.Unit);

        /// <summary>
        /// EMS charging/discharging power mode
        /// </summary>
        public InverterETPowerMode EMSPowerMode => (InverterETPowerMode)(byte)GetU16(22);

        /// <summary>
        /// EMS power setting, W, charge "-"/discharge "+"
        /// </summary>
        public Watt EMSPowerSet => GetS16<Watt>(24, Watt.Unit);

        /// <summary>
        /// Battery BMS current limit factor
        /// </summary>
        public decimal BatBMSCurrLmtCoff => (decimal)GetU16(26) * 0.01m;

        /// <summary>
        /// Onboard BMS Protocol Code reading
        /// </summary>
        public BMSProtocolCode BMSProtocolCode => (BMSProtocolCode)GetU16(28);

        /// <summary>
        /// Time1 start time ,hhmmss    ,use this property to get an integer representation of  hhmmss
        /// </summary>
        public ushort StartTime1 => GetU16(30);

        /// <summary>
        /// Time1 end time, hhmmss    ,use this property to get an integer representation of  hhmmss
        /// </summary>
        public ushort EndTime1 => GetU16(32);

        /// <summary>
        /// Charging rate of battery
        /// </summary>
        public decimal BatPowerPercent1 => (decimal)GetS16(34) * 0.01m;

        /// <summary>
        /// the effective week day bit encoded in a ushort. Monday is bit 0
        /// </summary>
        public ushort WorkWeek1 => GetU16(36);

        /// <summary>
        /// Time2 start time ,hhmmss    ,use this property to get an integer representation of  hhmmss
        /// </summary>
        public ushort StartTime2 => GetU16(38);

        /// <summary>
        /// Time2 end time ,hhmmss    ,use this property to get an integer representation of  hhmmss
        /// </summary>
        public ushort EndTime2 => GetU16(40);

        /// <summary>
        /// Charging rate of battery
        /// </summary>
        public decimal BatPowerPercent2 => (decimal)GetS16(42) * 0.01m;

        /// <summary>
        /// the effective week day bit encoded in a ushort. Monday is bit 0
        /// </summary>
        public ushort WorkWeek2 => GetU16(44);

        /// <summary>
        /// Time3 start time ,hhmmss    ,use this property to get an integer representation of  hhmmss
        /// </summary>
        public ushort StartTime3 => GetU16(46);

        /// <summary>
        /// Time3 end time,hhmmss    ,use this property to get an integer representation of  hhmmss
        /// </summary>
        public ushort EndTime3 => GetU16(48);

        /// <summary>
        /// Charging rate of battery
        /// </summary>
        public decimal BatPowerPercent3 => (decimal)GetS16(50) * 0.01m;

        /// <summary>
        /// the effective week day bit encoded in a ushort. Monday is bit 0
        /// </summary>
        public ushort WorkWeek3 => GetU16(52);

        /// <summary>
        /// Time4 start time ,hhmmss    ,use this property to get an integer representation of  hhmmss
        /// </summary>
        public ushort StartTime4 => GetU16(54);

        /// <summary>
        /// Time4 end time,hhmmss    ,use this property to get an integer representation of  hhmmss
        /// </summary>
        public ushort EndTime4 => GetU16(56);

        /// <summary>
        /// Charging rate of battery
        /// </summary>
        public decimal BatPowerPercent4 => (decimal)GetS16(58) * 0.01m;

        /// <summary>
        /// the effective week day bit encoded in a ushort. Monday is bit 0
        /// </summary>
        public ushort WorkWeek4 => GetU16(60);

        /// <summary>
        /// Target SOC of battery network charging, 20..100%, Scale: 0.001
        /// </summary>
        public decimal BattStartChgSoc => (decimal)GetU16(62) * 0.001m;

        /// <summary>
        /// Start the network SOC, 20..100%, Scale: 0.001
        /// </summary>
        public decimal BattStopChgSoc => (decimal)GetU16(64) * 0.001m;

        /// <summary>
        /// Clear accumulated power 1, 070./Monday, 2, 070/ weekly,3, accumulated, 4, the historical data, 5, the TOU time, 6, SOC protection/Whether the upper cell
        /// voltage SOC protection,  7, SOC protection/Whether upper cell power SOC protection ,8, ,15, Historical trend curve, 9, EV-charger operation records, 10, SPL 
        /// power(2.5 version supports clearing) 11,DOD-corrected SOH saved by BMS(2.5 version supports clearing), 12, EPM history total data 1,13, data protection 
        /// SPL ,14, clears SOP data of grid-connected license SPL (data alarm information recording period is recalculated after clearing),16,17, clears the current limiting time T1.
        /// </summary>
        public bool ClearAllEconomicData => GetBool(GetU16(66), 1, 0, false);

        /// <summary>
        /// Start the network 1-phase 0- 3-phase
        /// </summary>
        public bool FeedPowerEnable3Phase => GetBool(GetU16(68), 1, 0, false);

        /// <summary>
        /// R
        /// </summary>
        public Watt RPhaseFeedPowerPara => GetS16<Watt>(70, Watt.Unit);

        /// <summary>
        /// S
        /// </summary>
        public Watt SPhaseFeedPowerPara => GetS16<Watt>(72, Watt.Unit);

        /// <summary>
        /// T
        /// </summary>
        public Watt TPhaseFeedPowerPara => GetS16<Watt>(74, Watt.Unit);
    }
}
