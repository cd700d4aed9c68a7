using Quanotia.Contracts.Telemetry;
using Quanotia.Units;
using System;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Grid Configuration
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHG : DataBackedBand, IBandBHG
    {
        public BandBHG()
            :base(BandForge.GetMetadataFor<BandBHG>(),false) { }

        public BandBHG(byte[] bytes)
            :base(bytes, BandForge.GetMetadataFor<BandBHG>()) { }

        public BandBHG(string encodedBytes)
            :base(encodedBytes,BandForge.GetMetadataFor<BandBHG>()) { }

        public Volt GridVoltHighS1 => GetU16<Volt>(0, Volt.Deci);

        public TimeSpan GridVoltHighS1Time => GetU16(2, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltLowS1 => GetU16<Volt>(4, Volt.Deci);

        public TimeSpan GridVoltLowS1Time => GetU16(6, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltHighS2 => GetU16<Volt>(8, Volt.Deci);

        public TimeSpan GridVoltHighS2Time => GetU16(10, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltLowS2 => GetU16<Volt>(12, Volt.Deci);

        public TimeSpan GridVoltLowS2Time => GetU16(14, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltQuality => GetU16<Volt>(16, Volt.Deci);

        public Frequency GridFreqHighS1 => GetU16<Frequency>(18, Frequency.Centi);

        public TimeSpan GridFreqHighS1Time => GetU16(20, TimeSpan.FromSeconds(0.02));

        public Frequency GridFreqLowS1 => GetU16<Frequency>(22, Frequency.Centi);

        public TimeSpan GridFreqLowS1Time => GetU16(24, TimeSpan.FromSeconds(0.02));

        public Frequency GridFreqHighS2 => GetU16<Frequency>(26, Frequency.Centi);

        public TimeSpan GridFreqHighS2Time => GetU16(28, TimeSpan.FromSeconds(0.02));

        public Frequency GridFreqLowS2 => GetU16<Frequency>(30, Frequency.Centi);

        public TimeSpan GridFreqLowS2Time => GetU16(32, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltHigh => GetU16<Volt>(34, Volt.Deci);

        public Volt GridVoltLow => GetU16<Volt>(36, Volt.Deci);

        public Frequency GridFreqHigh => GetU16<Frequency>(38, Frequency.Centi);

        public Frequency GridFreqLow => GetU16<Frequency>(40, Frequency.Centi);

        public TimeSpan GridStartTime => GetU16(42, TimeSpan.FromSeconds(1));

        public Volt GridVoltRecoverHigh => GetU16<Volt>(44, Volt.Deci);

        public Volt GridVoltRecoverLow => GetU16<Volt>(46, Volt.Deci);

        public Frequency GridFreqRecoverHigh => GetU16<Frequency>(48, Frequency.Centi);

        public Frequency GridFreqRecoverLow => GetU16<Frequency>(50, Frequency.Centi);

        public TimeSpan GridRecoverTime => GetU16(52, TimeSpan.FromSeconds(1));

        public ushort Reserved0xB173 => GetU16(54);

        public TimeSpan PowerRateLimitGenerate => GetU16(56, TimeSpan.FromSeconds(1));

        public TimeSpan PowerRateLimitReconnect => GetU16(58, TimeSpan.FromSeconds(1));

        public TimeSpan PowerRateLimitReduction => GetU16(60, TimeSpan.FromSeconds(1));

        public bool GridProtect => GetBool(GetU16(62), 1, 0, true);

        public bool PowerSlopeEnable => GetBool(GetU16(64), 1, 0, true);

        public bool CosPhiEnableCurve => GetBool(GetU16(66), 1, 0);

        public decimal CosPhiPointAPowerPercent => GetU16(68) * 0.001M;

        public decimal CosPhiPointAPowerFactor => GetU16(70) * 0.01M;

        public decimal CosPhiPointBPowerPercent => GetU16(72) * 0.001M;

        public decimal CosPhiPointBPowerFactor => GetU16(74) * 0.01M;

        public decimal CosPhiPointCPowerPercent => GetU16(76) * 0.001M;

        public decimal CosPhiPointCPowerFactor => GetU16(78) * 0.01M;

        public Volt CosPhiLockinVoltage => GetU16<Volt>(80, Volt.Deci);

        public Volt CosPhiLockoutVoltage => GetU16<Volt>(82, Volt.Deci);

        public decimal CosPhiLockoutPowerPercent => GetS16(84) * 0.001M;

        public bool PowerAndFrequencyCurveEnabled => GetBool(GetU16(86), 1, 0, true);

        public Frequency FfrozenDCHFrequencyOfPm => GetU16<Frequency>(88, Frequency.Centi);

        public Frequency FfrozenCHFrequencyOfPm => GetU16<Frequency>(90, Frequency.Centi);

        public Frequency FstopDCH => GetU16<Frequency>(92, Frequency.Centi);

        public Frequency FstopCH => GetU16<Frequency>(94, Frequency.Centi);

        public TimeSpan RecoveryWaitingTime => GetU16(96, TimeSpan.FromSeconds(1));

        public Frequency RecoveryFrequency1 => GetU16<Frequency>(98, Frequency.Centi);

        public Frequency RecoveryFrequency2 => GetU16<Frequency>(100, Frequency.Centi);

        public TimeSpan RecoveryHoldTime => GetU16(102, TimeSpan.FromSeconds(1));

        public Quanotia.Contracts.Telemetry.FPSetting FPSetting => (Quanotia.Contracts.Telemetry.FPSetting)(GetU16(104));

        public decimal OverFrequencySlopePercHz => GetS16(106) * 0.001M;

        public decimal UnderFrequencySlopePercHz => GetS16(108) * 0.001M;

        public decimal FPrecoverPowerPerc => GetS16(110) * 0.001M;

        public bool QUCurveEnable => GetBool(GetU16(112), 1, 0);

        public decimal QULockInPowerPerc => GetU16(114) * 0.001M;

        public decimal QULockOutPowerPerc => GetU16(116) * 0.001M;

        public Volt QUV1Voltage => GetU16<Volt>(118, Volt.Deci);

        public decimal QUV1ValueVarPercentageRatedVA => GetS16(120) * 0.001M;

        public Volt QUV2Voltage => GetU16<Volt>(122, Volt.Deci);

        public decimal QUV2ValuevarPercentageRatedVA => GetS16(124) * 0.001M;

        public Volt QUV3Voltage => GetU16<Volt>(126, Volt.Deci);

        public decimal QUV3ValuevarPercentageRatedVA => GetS16(128) * 0.001M;

        public Volt QUV4Voltage => GetU16<Volt>(130, Volt.Deci);

        public decimal QUV4ValuevarPercentageRatedVA => GetS16(132) * 0.001M;

        public short QUKValue => GetS16(134);

        public ushort QUTimeConstant => GetU16(136);

        public ushort Miscellaneous => GetU16(138);

        public ushort RatedVoltageKorea => GetU16(140);

        public ushort ResponseTimeKorea => GetU16(142);

        public bool PUcurveEnabled => GetBool(GetU16(144), 1, 0, true);

        public TimeSpan Powerchangerate => GetU16(146, TimeSpan.FromSeconds(1));

        public Volt PUV1Voltage => GetU16<Volt>(148, Volt.Deci);

        public decimal PUV1ValuePDividedByPn => GetS16(150) * 0.001M;

        public Volt PUV2Voltage => GetU16<Volt>(152, Volt.Deci);

        public decimal PUV2ValuePDividedByPn => GetS16(154) * 0.001M;

        public Volt PUV3Voltage => GetU16<Volt>(156, Volt.Deci);

        public decimal PUV3ValuePDividedByPn => GetS16(158) * 0.001M;

        public Volt PUV4Voltage => GetU16<Volt>(160, Volt.Deci);

        public decimal PUV4ValuePDividedByPn => GetS16(162) * 0.001M;

        public decimal FixedPowerFactor => ConversionHelpers.ConvertToPowerFactor(GetU16(164));

        public VoltAmpsReactive FixedReactivePower => GetS16<VoltAmpsReactive>(166, VoltAmpsReactive.Unit);

        public decimal FixedActivePower => GetU16(168) * 0.001M;

        public Volt GridLimitByVolStartVol => GetU16<Volt>(170, Volt.Deci);

        public decimal GridLimitByVolStartPer => GetU16(172) * 0.01M;

        public ushort GridLimitByVolSlope => GetU16(174);

        public bool AutotestEnable => GetBool(GetU16(176), 1, 0);

        public ushort AutoTeststep => GetU16(178);

        public ushort UwItalyFreqMode => GetU16(180);

        public bool AllPowerCurveDisable => GetBool(GetU16(182), 1, 0);

        public decimal L1phasefixedactivePower => GetU16(184) * 0.001M;

        public decimal L2phasefixedactivePower => GetU16(186) * 0.001M;

        public decimal L3phasefixedactivePower => GetU16(188) * 0.001M;

        public Volt GridVoltHighS3 => GetU16<Volt>(190, Volt.Deci);

        public TimeSpan GridVoltHighS3Time => GetU16(192, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltLowS3 => GetU16<Volt>(194, Volt.Deci);

        public TimeSpan GridVoltLowS3Time => GetU16(196, TimeSpan.FromSeconds(0.02));

        public Quanotia.Contracts.Telemetry.VRTMode ZvrtConfig => (Quanotia.Contracts.Telemetry.VRTMode)(GetU16(198));

        public Volt LvrtStartVolt => GetU16<Volt>(200, Volt.Deci);

        public Volt LvrtEndVolt => GetU16<Volt>(202, Volt.Deci);

        public TimeSpan LvrtStartTripTime => GetU16(204, TimeSpan.FromSeconds(0.02));

        public TimeSpan LvrtEndTripTime => GetU16(206, TimeSpan.FromSeconds(0.02));

        public Volt LvrtTripLimitVolt => GetU16<Volt>(208, Volt.Deci);

        public Volt HvrtStartVolt => GetU16<Volt>(210, Volt.Deci);

        public Volt HvrtEndVolt => GetU16<Volt>(212, Volt.Deci);

        public TimeSpan HvrtStartTripTime => GetU16(214, TimeSpan.FromSeconds(0.02));

        public TimeSpan HvrtEndTripTime => GetU16(216, TimeSpan.FromSeconds(0.02));

        public Volt HvrtTripLimitVolt => GetU16<Volt>(218, Volt.Deci);
    }
}
