namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler; // For generated code
    using System;
    using Quanotia.Units;
    using Quanotia.Contracts.Telemetry;

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETG : DataBackedBand, IBandETG, IBand
    {
        public BandETG()
            : base(BandForge.GetMetadataFor<BandETG>(), false)
        {
        }

        public BandETG(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandETG>())
        {
        }

        public BandETG(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandETG>())
        {
        }

        // Accessor properties go here
        public Volt GridVoltHighS1 => this.GetU16<Volt>(0, Volt.Deci);

        public TimeSpan GridVoltHighS1Time => this.GetU16(2, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltLowS1 => this.GetU16<Volt>(4, Volt.Deci);

        public TimeSpan GridVoltLowS1Time => this.GetU16(6, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltHighS2 => this.GetU16<Volt>(8, Volt.Deci);

        public TimeSpan GridVoltHighS2Time => this.GetU16(10, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltLowS2 => this.GetU16<Volt>(12, Volt.Deci);

        public TimeSpan GridVoltLowS2Time => this.GetU16(14, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltQuality => this.GetU16<Volt>(16, Volt.Deci);

        public Frequency GridFreqHighS1 => this.GetU16<Frequency>(18, Frequency.Centi);

        public TimeSpan GridFreqHighS1Time => this.GetU16(20, TimeSpan.FromSeconds(0.02));

        public Frequency GridFreqLowS1 => this.GetU16<Frequency>(22, Frequency.Centi);

        public TimeSpan GridFreqLowS1Time => this.GetU16(24, TimeSpan.FromSeconds(0.02));

        public Frequency GridFreqHighS2 => this.GetU16<Frequency>(26, Frequency.Centi);

        public TimeSpan GridFreqHighS2Time => this.GetU16(28, TimeSpan.FromSeconds(0.02));

        public Frequency GridFreqLowS2 => this.GetU16<Frequency>(30, Frequency.Centi);

        public TimeSpan GridFreqLowS2Time => this.GetU16(32, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltHigh => this.GetU16<Volt>(34, Volt.Deci);

        public Volt GridVoltLow => this.GetU16<Volt>(36, Volt.Deci);

        public Frequency GridFreqHigh => this.GetU16<Frequency>(38, Frequency.Centi);

        public Frequency GridFreqLow => this.GetU16<Frequency>(40, Frequency.Centi);

        public TimeSpan GridStartTime => this.GetU16(42, TimeSpan.FromSeconds(1d));

        public Volt GridVoltRecoverHigh => this.GetU16<Volt>(44, Volt.Deci);

        public Volt GridVoltRecoverLow => this.GetU16<Volt>(46, Volt.Deci);

        public Frequency GridFreqRecoverHigh => this.GetU16<Frequency>(48, Frequency.Centi);

        public Frequency GridFreqRecoverLow => this.GetU16<Frequency>(50, Frequency.Centi);

        public TimeSpan GridRecoverTime => this.GetU16(52, TimeSpan.FromSeconds(1d));

        public ushort Reserved0xB173 => GetU16(54);

        public TimeSpan PowerRateLimitGenerate => GetU16(56, TimeSpan.FromSeconds(1d));

        public TimeSpan PowerRateLimitReconnect => GetU16(58, TimeSpan.FromSeconds(1d));

        public TimeSpan PowerRateLimitReduction => GetU16(60, TimeSpan.FromSeconds(1d));

        public bool GridProtect => this.GetBool(GetU16(62), 1, 0, defaultValue: true);

        public bool PowerSlopeEnable => this.GetBool(GetU16(64), 1, 0, defaultValue: true);

        public bool CosPhiEnableCurve => this.GetBool(GetU16(66), 1, 0);

        public decimal CosPhiPointAPowerPercent => GetU16(68) * 0.001m;

        public decimal CosPhiPointAPowerFactor => GetU16(70) * 0.01m;

        public decimal CosPhiPointBPowerPercent => GetU16(72) * 0.001m;

        public decimal CosPhiPointBPowerFactor => GetU16(74) * 0.01m;

        public decimal CosPhiPointCPowerPercent => GetU16(76) * 0.001m;

        public decimal CosPhiPointCPowerFactor => GetU16(78) * 0.01m;

        public Volt CosPhiLockinVoltage => this.GetU16<Volt>(80, Volt.Deci);

        public Volt CosPhiLockoutVoltage => this.GetU16<Volt>(82, Volt.Deci);

        public decimal CosPhiLockoutPowerPercent => GetS16(84) * 0.001m;

        public bool PowerAndFrequencyCurveEnabled => this.GetBool(GetU16(86), 1, 0, defaultValue: true);

        public Frequency FfrozenDCHFrequencyOfPm => this.GetU16<Frequency>(88, Frequency.Centi);

        public Frequency FfrozenCHFrequencyOfPm => this.GetU16<Frequency>(90, Frequency.Centi);

        public Frequency FstopDCH => this.GetU16<Frequency>(92, Frequency.Centi);

        public Frequency FstopCH => this.GetU16<Frequency>(94, Frequency.Centi);

        public TimeSpan RecoveryWaitingTime => GetU16(96, TimeSpan.FromSeconds(1d));

        public Frequency RecoveryFrequency1 => this.GetU16<Frequency>(98, Frequency.Centi);

        public Frequency RecoveryFrequency2 => this.GetU16<Frequency>(100, Frequency.Centi);

        public TimeSpan RecoveryHoldTime => GetU16(102, TimeSpan.FromSeconds(1d));

        public FPSetting FPSetting => (FPSetting)(this.GetU16(104));

        public decimal OverFrequencySlopePercHz => GetS16(106) * 0.001m;

        public decimal UnderFrequencySlopePercHz => GetS16(108) * 0.001m;

        public decimal FPrecoverPowerPerc => GetS16(110) * 0.001m;

        public bool QUCurveEnable => this.GetBool(GetU16(112), 1, 0);

        public decimal QULockInPowerPerc => GetU16(114) * 0.001m;

        public decimal QULockOutPowerPerc => GetU16(116) * 0.001m;

        public Volt QUV1Voltage => this.GetU16<Volt>(118, Volt.Deci);

        public decimal QUV1ValueVarPercentageRatedVA => GetS16(120) * 0.001m;

        public Volt QUV2Voltage => this.GetU16<Volt>(122, Volt.Deci);

        public decimal QUV2ValuevarPercentageRatedVA => GetS16(124) * 0.001m;

        public Volt QUV3Voltage => this.GetU16<Volt>(126, Volt.Deci);

        public decimal QUV3ValuevarPercentageRatedVA => GetS16(128) * 0.001m;

        public Volt QUV4Voltage => this.GetU16<Volt>(130, Volt.Deci);

        public decimal QUV4ValuevarPercentageRatedVA => GetS16(132) * 0.001m;

        public short QUKValue => GetS16(134);

        public ushort QUTimeConstant => GetU16(136);

        public ushort Miscellaneous => GetU16(138);

        public ushort RatedVoltageKorea => GetU16(140);

        public ushort ResponseTimeKorea => GetU16(142);

        public bool PUcurveEnabled => this.GetBool(GetU16(144), 1, 0, defaultValue: true);

        public TimeSpan Powerchangerate => GetU16(146, TimeSpan.FromSeconds(1d));

        public Volt PUV1Voltage => this.GetU16<Volt>(148, Volt.Deci);

        public decimal PUV1ValuePDividedByPn => GetS16(150) * 0.001m;

        public Volt PUV2Voltage => this.GetU16<Volt>(152, Volt.Deci);

        public decimal PUV2ValuePDividedByPn => GetS16(154) * 0.001m;

        public Volt PUV3Voltage => this.GetU16<Volt>(156, Volt.Deci);

        public decimal PUV3ValuePDividedByPn => GetS16(158) * 0.001m;

        public Volt PUV4Voltage => this.GetU16<Volt>(160, Volt.Deci);

        public decimal PUV4ValuePDividedByPn => GetS16(162) * 0.001m;

        public decimal FixedPowerFactor => ConversionHelpers.ConvertToPowerFactor(GetU16(164));

        public VoltAmpsReactive FixedReactivePower => this.GetS16<VoltAmpsReactive>(166, VoltAmpsReactive.Unit);

        public decimal FixedActivePower => GetU16(168) * 0.001m;

        public Volt GridLimitByVolStartVol => this.GetU16<Volt>(170, Volt.Deci);

        public decimal GridLimitByVolStartPer => GetU16(172) * 0.01m;

        public ushort GridLimitByVolSlope => GetU16(174);

        public bool AutotestEnable => this.GetBool(GetU16(176), 1, 0);

        public ushort AutoTeststep => GetU16(178);

        public ushort UwItalyFreqMode => GetU16(180);

        public bool AllPowerCurveDisable => this.GetBool(GetU16(182), 1, 0);

        public decimal L1phasefixedactivePower => GetU16(184) * 0.001m;

        public decimal L2phasefixedactivePower => GetU16(186) * 0.001m;

        public decimal L3phasefixedactivePower => GetU16(188) * 0.001m;

        public Volt GridVoltHighS3 => this.GetU16<Volt>(190, Volt.Deci);

        public TimeSpan GridVoltHighS3Time => GetU16(192, TimeSpan.FromSeconds(0.02));

        public Volt GridVoltLowS3 => this.GetU16<Volt>(194, Volt.Deci);

        public TimeSpan GridVoltLowS3Time => GetU16(196, TimeSpan.FromSeconds(0.02));

        public VRTMode ZvrtConfig => (VRTMode)(GetU16(198));

        public Volt LvrtStartVolt => this.GetU16<Volt>(200, Volt.Deci);

        public Volt LvrtEndVolt => this.GetU16<Volt>(202, Volt.Deci);

        public TimeSpan LvrtStartTripTime => GetU16(204, TimeSpan.FromSeconds(0.02));

        public TimeSpan LvrtEndTripTime => GetU16(206, TimeSpan.FromSeconds(0.02));

        public Volt LvrtTripLimitVolt => this.GetU16<Volt>(208, Volt.Deci);

        public Volt HvrtStartVolt => this.GetU16<Volt>(210, Volt.Deci);

        public Volt HvrtEndVolt => this.GetU16<Volt>(212, Volt.Deci);

        public TimeSpan HvrtStartTripTime =>  GetU16(214, TimeSpan.FromSeconds(0.02));

        public TimeSpan HvrtEndTripTime => GetU16(216, TimeSpan.FromSeconds(0.02));

        public Volt HvrtTripLimitVolt =>  this.GetU16<Volt>(218, Volt.Deci);
    }
}
