using Quanotia.Units;
using System;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Configuration
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHE : DataBackedBand
    {
        public BandBHE()
            :base(BandForge.GetMetadataFor<BandBHE>(),false) { }

        public BandBHE(byte[] bytes)
            :base(bytes, BandForge.GetMetadataFor<BandBHE>()) { }

        public BandBHE(string encodedBytes)
            :base(encodedBytes,BandForge.GetMetadataFor<BandBHE>()) { }

        public DateTime RTCTimeW => GetDateTime(0);

        public string SerialNumberOfInverter => GetBufS(6, 16, StringProcessors.GoodweDecode);

        public string ModelNameofInverter => GetBufS(22, 10, StringProcessors.GoodweDecode);

        public bool ResumeFactorySetting => GetBool(GetU16(32), 1, 0);

        public ushort Cleardata => GetU16(34);

        public ushort StartAllowConnectToGrid => GetU16(36);

        public ushort StopForbiddenConnectToGrid => GetU16(38);

        public ushort Reset => GetU16(40);

        public ushort ResetSPS => GetU16(42);

        public WattHour PVETotal => GetU32<WattHour>(44, 0.1M * WattHour.Kilo);

        public WattHour PVEDay => GetU32<WattHour>(48, 0.1M * WattHour.Kilo);

        public WattHour INTETotalSell => GetU32<WattHour>(52, 0.1M * WattHour.Kilo);

        public TimeSpan HTotal => GetU32(56, TimeSpan.FromHours(1));

        public WattHour EDaySell => GetU16<WattHour>(60, 0.1M * WattHour.Kilo);

        public WattHour INTETotalBuy => GetU32<WattHour>(62, 0.1M * WattHour.Kilo);

        public WattHour EDayBuy => GetU16<WattHour>(66, 0.1M * WattHour.Kilo);

        public WattHour ETotalLoad => GetU32<WattHour>(68, 0.1M * WattHour.Kilo);

        public WattHour ELoadDay => GetU16<WattHour>(72, 0.1M * WattHour.Kilo);

        public WattHour EBatteryCharge => GetU32<WattHour>(74, 0.1M * WattHour.Kilo);

        public WattHour EChargeDay => GetU16<WattHour>(78, 0.1M * WattHour.Kilo);

        public WattHour EBatteryDischarge => GetU32<WattHour>(80, 0.1M * WattHour.Kilo);

        public WattHour EdischargeDay => GetU16<WattHour>(84, 0.1M * WattHour.Kilo);

        public ushort Language => GetU16(86);

        public Quanotia.Contracts.Telemetry.Country SafetyCountry => (Quanotia.Contracts.Telemetry.Country)((byte)GetU16(88));

        public Ohm IsoLimit => GetU16<Ohm>(90, Ohm.Kilo);

        public bool LVRT => GetBool(GetU16(92), 1, 2);

        public bool Islanding => GetBool(GetU16(94), 1, 0);

        public TimeSpan BurnInResetTime => GetU16(98, TimeSpan.FromMinutes(1));

        public Volt LowestFeedingVoltageofPV => GetU16<Volt>(100, Volt.Deci);

        public bool EnableMPPT4Shadow => GetBool(GetU16(102), 1, 0);

        public bool BackUpEnable => GetBool(GetU16(104), 1, 0, true);

        public bool AutoStartBackup => GetBool(GetU16(106), 1, 0, true);

        public Quanotia.Contracts.Telemetry.GridWaveQualityLevelCheck GridWaveCheckLevel => (Quanotia.Contracts.Telemetry.GridWaveQualityLevelCheck)((byte)GetU16(108));

        public bool RapidCutOff => GetBool(GetU16(110), 1, 0, true);

        public TimeSpan BackupStartDly => GetU16(112, TimeSpan.FromMinutes(1));

        public Quanotia.Contracts.Telemetry.UpsStdVoltType UpsStdVoltType => (Quanotia.Contracts.Telemetry.UpsStdVoltType)(GetU16(114));

        public ushort Reserved0xB0CA => GetU16(116);

        public bool BurnInMode => GetBool(GetU16(118), 1, 0);

        public TimeSpan Backupoverloaddelay => GetU16(120, TimeSpan.FromSeconds(1));

        public bool UpsPhaseType => GetBool(GetU16(122), 0, 1, true);

        public ushort DerateRateVDE => GetU16(126);

        public bool ThreePhaseUnbalancedoutput => GetBool(GetU16(128), 1, 0);

        public bool PreRelayCheckEnable => GetBool(GetU16(130), 1, 0, true);

        public bool HighImpMode => GetBool(GetU16(132), 1, 0);
    }
}
