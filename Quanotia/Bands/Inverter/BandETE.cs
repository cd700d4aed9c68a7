namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler; // For generated code
    using System;
    using Quanotia.Units;
    using Quanotia.Contracts.Telemetry;

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETE : DataBackedBand
    {
        public BandETE()
            : base(BandForge.GetMetadataFor<BandETE>(), false)
        {
        }

        public BandETE(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandETE>())
        {
        }

        public BandETE(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandETE>())
        {
        }

        // Accessor properties go here

        /// <summary>
        /// RTCTimeW
        /// </summary>
        /// <value>Byte array size is 6</value>
        public DateTime RTCTimeW => this.GetDateTime(0);

        /// <summary>
        /// SerialNumberOfInverter
        /// </summary>
        /// <value>The size of this property is 16 bytes.</value>
        public string SerialNumberOfInverter => this.GetBufS(6, 16, StringProcessors.GoodweDecode);

        /// <summary>
        /// ModelNameofInverter
        /// </summary>
        /// <value>The size of this property is 10 bytes.</value>
        public string ModelNameofInverter => this.GetBufS(22, 10, StringProcessors.GoodweDecode);

        public bool ResumeFactorySetting => this.GetBool(GetU16(32), 1, 0);

        public ushort Cleardata => this.GetU16(34);

        public ushort StartAllowConnectToGrid => this.GetU16(36);

        public ushort StopForbiddenConnectToGrid => this.GetU16(38);

        public ushort Reset => this.GetU16(40);

        public ushort ResetSPS => this.GetU16(42);

        public WattHour PVETotal => this.GetU32<WattHour>(44, 0.1M * WattHour.Kilo);

        public WattHour PVEDay => this.GetU32<WattHour>(48, 0.1M * WattHour.Kilo);

        public WattHour INTETotalSell => this.GetU32<WattHour>(52, 0.1M * WattHour.Kilo);

        public TimeSpan HTotal => this.GetU32(56, TimeSpan.FromHours(1d));

        public WattHour EDaySell => this.GetU16<WattHour>(60, 0.1M * WattHour.Kilo);

        public WattHour INTETotalBuy => this.GetU32<WattHour>(62, 0.1M * WattHour.Kilo);

        public WattHour EDayBuy => this.GetU16<WattHour>(66, 0.1M * WattHour.Kilo);

        public WattHour ETotalLoad => this.GetU32<WattHour>(68, 0.1M * WattHour.Kilo);

        public WattHour ELoadDay => this.GetU16<WattHour>(72, 0.1M * WattHour.Kilo);

        public WattHour EBatteryCharge => this.GetU32<WattHour>(74, 0.1M * WattHour.Kilo);

        public WattHour EChargeDay => this.GetU16<WattHour>(78, 0.1M * WattHour.Kilo);

        public WattHour EBatteryDischarge => this.GetU32<WattHour>(80, 0.1M * WattHour.Kilo);

        public WattHour EdischargeDay => this.GetU16<WattHour>(84, 0.1M * WattHour.Kilo);

        public ushort Language => this.GetU16(86);

        public Country SafetyCountry => (Country)(byte)GetU16(88);

        public Ohm IsoLimit => this.GetU16<Ohm>(90, Ohm.Kilo);

        public bool LVRT => this.GetBool(GetU16(92), 1, 2);

        public bool Islanding => this.GetBool(GetU16(94), 1, 0);

        public TimeSpan BurnInResetTime => this.GetU16(98, TimeSpan.FromMinutes(1d));

        public Volt LowestFeedingVoltageofPV => this.GetU16<Volt>(100, Volt.Deci);

        public bool EnableMPPT4Shadow => this.GetBool(GetU16(102), 1, 0);

        public bool BackUpEnable => this.GetBool(GetU16(104), 1 , 0, defaultValue: true);

        public bool AutoStartBackup => this.GetBool(GetU16(106), 1, 0, defaultValue: true);

        public GridWaveQualityLevelCheck GridWaveCheckLevel => (GridWaveQualityLevelCheck)(byte)GetU16(108);

        public bool RapidCutOff => this.GetBool(GetU16(110), 1, 0, defaultValue: true);

        public TimeSpan BackupStartDly => this.GetU16(112, TimeSpan.FromMinutes(1d));

        public UpsStdVoltType UpsStdVoltType => (UpsStdVoltType)(GetU16(114));

        public UInt16 Reserved0xB0CA => this.GetU16(116);

        public bool BurnInMode => this.GetBool(GetU16(118), 1, 0);

        public TimeSpan Backupoverloaddelay => GetU16(120, TimeSpan.FromSeconds(1d));

        public bool UpsPhaseType => this.GetBool(GetU16(122), 0, 1, defaultValue: true);

        public UInt16 DerateRateVDE => this.GetU16(126);

        public bool ThreePhaseUnbalancedoutput => this.GetBool(GetU16(128), 1, 0);

        public bool PreRelayCheckEnable => this.GetBool(this.GetU16(130), 1, 0, defaultValue: true);

        public bool HighImpMode => this.GetBool(GetU16(132), 1, 0);
    }
}
