using System;
using System.CodeDom.Compiler;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

// ReSharper disable All

namespace Quanotia.Bands.Inverter
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESC12
        : DataBackedBand
        , IBandESC
    {
        public BandESC12() : base(BandForge.GetMetadataFor<BandESC12>(), false)
        {
        }

        public BandESC12(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESC12>())
        {
        }

        public BandESC12(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESC12>())
        {
        }

        public ushort ChargerTimeStart => GetU16(0);
        public ushort ChargerTimeEnd => GetU16(2);
        public decimal BatChargePowerMax => (decimal)GetU16(4) * 0.01m;
        public ushort DisChargerTimeStart => GetU16(6);
        public ushort DisChargerTimeEnd => GetU16(8);
        public decimal BatDisPowerSet => (decimal)GetU16(10) * 0.01m;
        public bool BackUpEnable => this.GetBool<int>(GetU16(12), 1, 0, true);
        public bool OffGridAutoCharge => this.GetBool<int>(GetU16(14), 1, 0, true);
        public bool EnableMPPT4Shadow => this.GetBool<int>(GetU16(16), 1, 0, true);
        public bool FeedPowerEnable => this.GetBool<int>(GetU16(18), 1, 0, true);
        public ushort ManufacturerCode => GetU16(20);
        public Capacity LeadBatCapacity => GetU16<Capacity>(22, Capacity.Unit);
        public Volt BattChargeVoltMax => GetU16<Volt>(24, Volt.Deci);
        public Ampere BattChargeCurrMax => GetS16<Ampere>(26, Ampere.Deci);
        public Ampere BattDisChargeCurrMax => GetS16<Ampere>(28, Ampere.Deci);
        public Volt BattVoltUnderMin => GetU16<Volt>(30, Volt.Deci);
        public decimal BattSOCUnderMin => (decimal)GetU16(32) * 0.01m;
        public TimeSpan BatActivePeriod => GetU16(34, TimeSpan.FromMinutes(1));
        public short RPControlPara => GetS16(36);
        public Volt BattFloatVolt => GetU16<Volt>(38, Volt.Deci);
        public Ampere BattFloatCurr => GetS16<Ampere>(40, Ampere.Deci);
        public TimeSpan BattToFloatTime => GetU16(42, TimeSpan.FromMinutes(1));
        public FloatBattType BattTypeIndex => (FloatBattType)GetU16(44);
        public Watt FeedPowerPara => GetS16<Watt>(46, Watt.Unit);
        public bool AutoStartBackup => this.GetBool<int>(GetU16(48), 1, 0, true);
        public bool StopSocProtect => this.GetBool<int>(GetU16(50), 1, 0, true);
        public bool DCVoltOutput => this.GetBool<int>(GetU16(52), 1, 0, true);
        public Volt BattAvgChagVolt => GetU16<Volt>(54, Volt.Deci);
        public TimeSpan BattAvgChgHours => GetU16(56, TimeSpan.FromHours(1));
        public AS477Parameters AS4777_2Parameters => (AS477Parameters)GetU16(58);
        public InverterESPowerMode WgPowerMode => (InverterESPowerMode)(byte)GetU16(60);
        public Watt WgPowerSet => GetU16<Watt>(62, Watt.Unit);
        public ushort TBDx0570 => GetU16(64);
        public bool NoGridChargeEnable => this.GetBool<int>(GetU16(66), 1, 2, true);
        public bool DisChgWithPVEnable => this.GetBool<int>(GetU16(68), 1, 2, true);
        public ushort TBDx0573 => GetU16(70);
        public ushort AppModeIndex => GetU16(72);
        public GridWaveQualityLevelCheck GridWaveCheckLevel => (GridWaveQualityLevelCheck)(byte)GetU16(74);
        public Watt MeterCheckValue => GetU16<Watt>(76, Watt.Unit);
        public bool RapidCutOff => this.GetBool<int>(GetU16(78), 1, 0, true);
        public Volt GridVoltQuality => GetU16<Volt>(80, Volt.Deci);
        public Volt GridVoltHighS2 => GetU16<Volt>(82, Volt.Deci);
        public Volt GridVoltLowS2 => GetU16<Volt>(84, Volt.Deci);
        public TimeSpan GridVoltHighS2Time => GetU16(86, TimeSpan.FromSeconds(0.02d));
        public TimeSpan GridVoltLowS2Time => GetU16(88, TimeSpan.FromSeconds(0.02d));
        public Volt GridVoltHighS1 => GetU16<Volt>(90, Volt.Deci);
        public Volt GridVoltLowS1 => GetU16<Volt>(92, Volt.Deci);
        public TimeSpan GridVoltHighS1Time => GetU16(94, TimeSpan.FromSeconds(0.02d));
        public TimeSpan GridVoltLowS1Time => GetU16(96, TimeSpan.FromSeconds(0.02d));
        public Frequency GridFreqHighS2 => GetU16<Frequency>(98, Frequency.Centi);
        public Frequency GridFreqLowS2 => GetU16<Frequency>(100, Frequency.Centi);
        public TimeSpan GridFreqHighS2Time => GetU16(102, TimeSpan.FromSeconds(0.02d));
        public TimeSpan GridFreqLowS2Time => GetU16(104, TimeSpan.FromSeconds(0.02d));
        public Frequency GridFreqHighS1 => GetU16<Frequency>(106, Frequency.Centi);
        public Frequency GridFreqLowS1 => GetU16<Frequency>(108, Frequency.Centi);
        public TimeSpan GridFreqHighS1Time => GetU16(110, TimeSpan.FromSeconds(0.02d));
        public TimeSpan GridFreqLowS1Time => GetU16(112, TimeSpan.FromSeconds(0.02d));
        public Volt GridVoltRecoverHigh => GetU16<Volt>(114, Volt.Deci);
        public Volt GridVoltRecoverLow => GetU16<Volt>(116, Volt.Deci);
        public TimeSpan GridVoltRecoverTime => GetU16(118, TimeSpan.FromSeconds(0.02d));
        public Frequency GridFreqRecoverHigh => GetU16<Frequency>(120, Frequency.Centi);
        public Frequency GridFreqRecoverLow => GetU16<Frequency>(122, Frequency.Centi);
        public TimeSpan GridFreqRecoverTime => GetU16(124, TimeSpan.FromSeconds(0.02d));
        public decimal PointBValue => (decimal)GetU16(126) * 0.01m;
        public decimal PointCValue => (decimal)GetU16(128) * 0.01m;
        public Volt GridLimitByVolStartVol => GetU16<Volt>(130, Volt.Deci);
        public decimal GridLimitByVolStartPer => (decimal)GetU16(132) * 0.01m;
        public ushort GridLimitByVolSlope => GetU16(134);
        public Volt ActiveCurveVolt => GetU16<Volt>(136, Volt.Deci);
        public Volt DesactiveCurveVolt => GetU16<Volt>(138, Volt.Deci);
        public bool EnableCurve => this.GetBool<int>(GetU16(140), 2, 1, false);
        public ushort BackupStartDelayMinutes => GetU16(142);
        public ushort RecoverTimeEE => GetU16(144);
        public Country SafetyCountry => (Country)(byte)GetU16(146);
        public Ohm IsoLimit => GetU16<Ohm>(148, 10 * Ohm.Kilo);
        public decimal BatBMSCurrLmtCoff => (decimal)GetU16(150) * 0.01m;
        public bool MeterConnectCheckFlag => this.GetBool<int>(GetU16(152), 1, 0, true);
        public MeterConnectStatus MeterConnectStatus => (MeterConnectStatus)GetU16(154);
        public UpsStdVoltType UpsStdVoltType => (UpsStdVoltType)GetU16(156);
        public FunctionStatus FunctionStatus => (FunctionStatus)GetU16(158);
        public Volt BattOfflineVoltUnderMin => GetU16<Volt>(160, Volt.Deci);
        public decimal BattOfflineSOCUnderMin0to1 => (decimal)GetU16(162) * 0.01m;
        public bool OnlyNightDischarge => this.GetBool<int>(GetU16(164), 2, 1, false);
        public BMSProtocolCode BMSProtocolCode => (BMSProtocolCode)GetU16(166);
        public ushort HVBatString => GetU16(168);
        public ushort OfflineMPPTScanEnable => GetU16(170);
        public ushort PVExtendenable => GetU16(172);
        public ushort PERelayCheckEn => GetU16(174);
        public ushort BatteryModePVCharge => GetU16(176);
    }
}
