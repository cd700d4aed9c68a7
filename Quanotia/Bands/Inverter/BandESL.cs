namespace Quanotia.Bands.Inverter
{
    using Quanotia.Contracts.Telemetry;
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;

    using Quanotia.Units;

    /// <summary>
    /// Band of type BandES + BandESL
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESL : DataBackedBand
    {
        #region Constructors
        /// <summary>
        /// Create a blank BandESL
        /// </summary>
        public BandESL() : base(BandForge.GetMetadataFor<BandESL>(), false)
        { }

        /// <summary>
        /// Create a BandESL from a byte array
        /// </summary>
        /// <param name="bytes">The byte array will be used directly as the internal buffer, we will not make a copy of the data</param>
        public BandESL(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESL>())
        {}

        /// <summary>
        /// Create a BandESL from a string encoded base64 byte array
        /// </summary>
        /// <param name="encodedBytes">The string will be decoded into a byte[] which will be used as the interal buffer</param>
        public BandESL(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESL>())
        {}
        #endregion
        #region Methods
        /// <summary>
        /// RTCTimeW[6]
        /// </summary>
        public DateTime RTCTimeW
        {
            get => GetDateTime(0);
        }
        /// <summary>
        /// Serial number of inverter
        /// </summary>
        public string SerialNumberOfInverter
        {
            get => GetBufS(6, 16, StringProcessors.GoodweDecode);
        }
        /// <summary>
        /// Inverter Model Name
        /// </summary>
        public string ModelNameofInverter
        {
            get => GetBufS(22, 10, StringProcessors.GoodweDecode);
        }
        /// <summary>
        /// Resume factory setting
        /// </summary>
        public bool ResumeFactorySetting
        {
            get => GetBool(GetU16(32), 1, 0, false);
        }
        /// <summary>
        /// Clear all data
        /// </summary>
        public ushort Cleardata
        {
            get => GetU16(34);
        }
        /// <summary>
        /// Command to allow connecting to grid
        /// </summary>
        public ushort StartAllowConnectToGrid
        {
            get => GetU16(36);
        }
        /// <summary>
        /// Command to forbidden connecting to grid
        /// </summary>
        public ushort StopForbiddenConnectToGrid
        {
            get => GetU16(38);
        }
        /// <summary>
        /// Restart DSP subsystem
        /// </summary>
        public ushort Reset
        {
            get => GetU16(40);
        }
        /// <summary>
        /// Restart 485 subsystem
        /// </summary>
        public ushort ResetSPS
        {
            get => GetU16(42);
        }
        /// <summary>
        /// PV generated capacity total
        /// </summary>
        public WattHour PVETotal
        {
            get => GetU32<WattHour>(44,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// PV generated capacity of the day
        /// </summary>
        public WattHour PVEDay
        {
            get => GetU32<WattHour>(48,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// Total injected PV capacity to the grid
        /// </summary>
        public WattHour INTETotalSell
        {
            get => GetU32<WattHour>(52,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// 系统运行时间
        /// </summary>
        public TimeSpan HTotal
        {
            get => GetU32(56, TimeSpan.FromHours(1));
        }
        /// <summary>
        /// Generated electricity on sale for the day
        /// </summary>
        public WattHour EDaySell
        {
            get => GetU16<WattHour>(60,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// Buying capacity in total
        /// </summary>
        public WattHour INTETotalBuy
        {
            get => GetU32<WattHour>(62,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// Buying capacity of the day
        /// </summary>
        public WattHour EDayBuy
        {
            get => GetU16<WattHour>(66,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// load power consumption total (power consumption at inverter end)
        /// </summary>
        public WattHour ETotalLoad
        {
            get => GetU32<WattHour>(68,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// load power consumption of the day (power consumption at inverter end)
        /// </summary>
        public WattHour ELoadDay
        {
            get => GetU16<WattHour>(72,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// battery charging capacity total
        /// </summary>
        public WattHour EBatteryCharge
        {
            get => GetU32<WattHour>(74,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// battery charging capacity of the day
        /// </summary>
        public WattHour EChargeDay
        {
            get => GetU16<WattHour>(78,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// battery discharge capacity total
        /// </summary>
        public WattHour EBatteryDischarge
        {
            get => GetU32<WattHour>(80,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// battery discharging capacity of the day
        /// </summary>
        public WattHour EdischargeDay
        {
            get => GetU16<WattHour>(84,0.1M*WattHour.Kilo);
        }
        /// <summary>
        /// Language
        /// </summary>
        public ushort Language
        {
            get => GetU16(86);
        }
        /// <summary>
        /// Safety Regulation(on panel)
        /// Mapping to code 14 48 of safety settings
        /// </summary>
        public Country SafetyCountry
        {
            get => ((Country)(((byte)(GetU16(88)))));
        }
        /// <summary>
        /// ISO limit
        /// </summary>
        public Ohm IsoLimit
        {
            get => GetU16<Ohm>(90, Ohm.Kilo);
        }
        /// <summary>
        /// LVRT
        /// </summary>
        public bool LVRT
        {
            get => GetBool(GetU16(92), 1, 2, false);
        }
        /// <summary>
        /// Islanding
        /// </summary>
        public bool Islanding
        {
            get => GetBool(GetU16(94), 1, 0, false);
        }
        /// <summary>
        /// Burn-In Tool control
        /// </summary>
        public TimeSpan BurnInResetTime
        {
            get => GetU16(98, TimeSpan.FromMinutes(1));
        }
        /// <summary>
        /// Lowest feeding voltage of PV
        /// </summary>
        public Volt LowestFeedingVoltageofPV
        {
            get => GetU16<Volt>(100, Volt.Deci);
        }
        /// <summary>
        /// MPPT enable shadow
        /// </summary>
        public bool EnableMPPT4Shadow
        {
            get => GetBool(GetU16(102), 1, 0, false);
        }
        /// <summary>
        /// UPS back up enable
        /// </summary>
        public bool BackUpEnable
        {
            get => GetBool(GetU16(104), 1, 0, true);
        }
        /// <summary>
        /// UPS back up start/stop
        /// </summary>
        public bool AutoStartBackup
        {
            get => GetBool(GetU16(106), 1, 0, true);
        }
        /// <summary>
        /// GridWaveCheckLevel
        /// </summary>
        public GridWaveQualityLevelCheck GridWaveCheckLevel
        {
            get => ((GridWaveQualityLevelCheck)(((byte)(GetU16(108)))));
        }
        /// <summary>
        /// Rapid Cut post PV [0xB0C7]
        /// </summary>
        public bool RapidCutOff
        {
            get => GetBool(GetU16(110), 1, 0, true);
        }
        /// <summary>
        /// Backup start delay on abnormal condition
        /// </summary>
        public TimeSpan BackupStartDly
        {
            get => GetU16(112, TimeSpan.FromMinutes(1));
        }
        /// <summary>
        /// UPS StdVolt Type
        /// </summary>
        public UpsStdVoltType UpsStdVoltType
        {
            get => ((UpsStdVoltType)(GetU16(114)));
        }
        /// <summary>
        /// Reserved  0xB0CA
        /// </summary>
        public ushort Reserved0xB0CA
        {
            get => GetU16(116);
        }
        /// <summary>
        /// Burn-In Mode Enable Or Disable
        /// </summary>
        public bool BurnInMode
        {
            get => GetBool(GetU16(118), 1, 0, false);
        }
        /// <summary>
        /// BACKUP OverLoad delay
        /// </summary>
        public TimeSpan Backupoverloaddelay
        {
            get => GetU16(120, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// Three phase UPS  output 0:---OFF 1-----ON
        /// </summary>
        public bool UpsPhaseType
        {
            get => GetBool(GetU16(122), 0, 1, true);
        }
        /// <summary>
        /// Pac act derating power ramp rate for VDE0126-1-1
        /// </summary>
        public ushort DerateRateVDE
        {
            get => GetU16(126);
        }
        /// <summary>
        /// unbalanced output allowance
        /// </summary>
        public bool ThreePhaseUnbalancedoutput
        {
            get => GetBool(GetU16(128), 1, 0, false);
        }
        /// <summary>
        /// Pre relay check
        /// </summary>
        public bool PreRelayCheckEnable
        {
            get => GetBool(GetU16(130), 1, 0, true);
        }
        /// <summary>
        /// High impedance mode
        /// </summary>
        public bool HighImpMode
        {
            get => GetBool(GetU16(132), 1, 0, false);
        }
        #endregion
    }
}
