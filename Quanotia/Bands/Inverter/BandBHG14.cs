namespace Quanotia.Bands.Inverter
{
    using System;

    using Quanotia.Contracts.Telemetry;
    using Quanotia.Units;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHG14 : DataBackedBand, IBandBHG, IBand
    {
        public BandBHG14()
            : base(BandForge.GetMetadataFor<BandBHG14>(), false)
        {
            // Do nothing
        }

        public BandBHG14(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandBHG14>())
        {
            // Do nothing
        }

        public BandBHG14(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandBHG14>())
        {
            // Do nothing
        }

        public Volt GridVoltHighS1 { get => this.GetU16<Volt>(0, Volt.Deci); }
        public TimeSpan GridVoltHighS1Time { get => this.GetU16(2, TimeSpan.FromSeconds(0.02)); }
        public Volt GridVoltLowS1 { get => this.GetU16<Volt>(4, Volt.Deci); }
        public TimeSpan GridVoltLowS1Time { get => this.GetU16(6, TimeSpan.FromSeconds(0.02)); }
        public Volt GridVoltHighS2 { get => this.GetU16<Volt>(8, Volt.Deci); }
        public TimeSpan GridVoltHighS2Time { get => this.GetU16(10, TimeSpan.FromSeconds(0.02)); }
        public Volt GridVoltLowS2 { get => this.GetU16<Volt>(12, Volt.Deci); }
        public TimeSpan GridVoltLowS2Time { get => this.GetU16(14, TimeSpan.FromSeconds(0.02)); }
        public Volt GridVoltQuality { get => this.GetU16<Volt>(16, Volt.Deci); }
        public Frequency GridFreqHighS1 { get => this.GetU16<Frequency>(18, Frequency.Centi); }
        public TimeSpan GridFreqHighS1Time { get => this.GetU16(20, TimeSpan.FromSeconds(0.02)); }
        public Frequency GridFreqLowS1 { get => this.GetU16<Frequency>(22, Frequency.Centi); }
        public TimeSpan GridFreqLowS1Time { get => this.GetU16(24, TimeSpan.FromSeconds(0.02)); }
        public Frequency GridFreqHighS2 { get => this.GetU16<Frequency>(26, Frequency.Centi); }
        public TimeSpan GridFreqHighS2Time { get => this.GetU16(28, TimeSpan.FromSeconds(0.02)); }
        public Frequency GridFreqLowS2 { get => this.GetU16<Frequency>(30, Frequency.Centi); }
        public TimeSpan GridFreqLowS2Time { get => this.GetU16(32, TimeSpan.FromSeconds(0.02)); }
        public Volt GridVoltHigh { get => this.GetU16<Volt>(34, Volt.Deci); }
        public Volt GridVoltLow { get => this.GetU16<Volt>(36, Volt.Deci); }
        public Frequency GridFreqHigh { get => this.GetU16<Frequency>(38, Frequency.Centi); }
        public Frequency GridFreqLow { get => this.GetU16<Frequency>(40, Frequency.Centi); }
        public TimeSpan GridStartTime { get => this.GetU16(42, TimeSpan.FromSeconds(1d)); }
        public Volt GridVoltRecoverHigh { get => this.GetU16<Volt>(44, Volt.Deci); }
        public Volt GridVoltRecoverLow { get => this.GetU16<Volt>(46, Volt.Deci); }
        public Frequency GridFreqRecoverHigh { get => this.GetU16<Frequency>(48, Frequency.Centi); }
        public Frequency GridFreqRecoverLow { get => this.GetU16<Frequency>(50, Frequency.Centi); }
        public TimeSpan GridRecoverTime { get => this.GetU16(52, TimeSpan.FromSeconds(1d)); }
        public ushort Reserved0xB173 { get => this.GetU16(54); }
        public TimeSpan PowerRateLimitGenerate { get => this.GetU16(56, TimeSpan.FromSeconds(1d)); }
        public TimeSpan PowerRateLimitReconnect { get => this.GetU16(58, TimeSpan.FromSeconds(1d)); }
        public TimeSpan PowerRateLimitReduction { get => this.GetU16(60, TimeSpan.FromSeconds(1d)); }
        public bool GridProtect { get => this.GetBool(this.GetU16(62), 1, 0, true); }
        public bool PowerSlopeEnable { get => this.GetBool(this.GetU16(64), 1, 0, true); }
        public bool CosPhiEnableCurve { get => this.GetBool(this.GetU16(66), 1, 0, false); }
        public decimal CosPhiPointAPowerPercent { get => this.GetU16(68) * 0.001m; }
        public decimal CosPhiPointAPowerFactor { get => this.GetU16(70) * 0.01m; }
        public decimal CosPhiPointBPowerPercent { get => this.GetU16(72) * 0.001m; }
        public decimal CosPhiPointBPowerFactor { get => this.GetU16(74) * 0.01m; }
        public decimal CosPhiPointCPowerPercent { get => this.GetU16(76) * 0.001m; }
        public decimal CosPhiPointCPowerFactor { get => this.GetU16(78) * 0.01m; }
        public Volt CosPhiLockinVoltage { get => this.GetU16<Volt>(80, Volt.Deci); }
        public Volt CosPhiLockoutVoltage { get => this.GetU16<Volt>(82, Volt.Deci); }
        public decimal CosPhiLockoutPowerPercent { get => this.GetS16(84) * 0.001m; }
        public bool PowerAndFrequencyCurveEnabled { get => this.GetBool(this.GetU16(86), 1, 0, true); }
        public Frequency FfrozenDCHFrequencyOfPm { get => this.GetU16<Frequency>(88, Frequency.Centi); }
        public Frequency FfrozenCHFrequencyOfPm { get => this.GetU16<Frequency>(90, Frequency.Centi); }
        public Frequency FstopDCH { get => this.GetU16<Frequency>(92, Frequency.Centi); }
        public Frequency FstopCH { get => this.GetU16<Frequency>(94, Frequency.Centi); }
        public TimeSpan RecoveryWaitingTime { get => this.GetU16(96, TimeSpan.FromSeconds(1d)); }
        public Frequency RecoveryFrequency1 { get => this.GetU16<Frequency>(98, Frequency.Centi); }
        public Frequency RecoveryFrequency2 { get => this.GetU16<Frequency>(100, Frequency.Centi); }
        public TimeSpan RecoveryHoldTime { get => this.GetU16(102, TimeSpan.FromSeconds(1d)); }
        public FPSetting FPSetting { get => (FPSetting)this.GetU16(104); }
        public decimal OverFrequencySlopePercHz { get => this.GetS16(106) * 0.001m; }
        public decimal UnderFrequencySlopePercHz { get => this.GetS16(108) * 0.001m; }
        public decimal FPrecoverPowerPerc { get => this.GetS16(110) * 0.001m; }
        public bool QUCurveEnable { get => this.GetBool(this.GetU16(112), 1, 0, false); }
        public decimal QULockInPowerPerc { get => this.GetU16(114) * 0.001m; }
        public decimal QULockOutPowerPerc { get => this.GetU16(116) * 0.001m; }
        public Volt QUV1Voltage { get => this.GetU16<Volt>(118, Volt.Deci); }
        public decimal QUV1ValueVarPercentageRatedVA { get => this.GetS16(120) * 0.001m; }
        public Volt QUV2Voltage { get => this.GetU16<Volt>(122, Volt.Deci); }
        public decimal QUV2ValuevarPercentageRatedVA { get => this.GetS16(124) * 0.001m; }
        public Volt QUV3Voltage { get => this.GetU16<Volt>(126, Volt.Deci); }
        public decimal QUV3ValuevarPercentageRatedVA { get => this.GetS16(128) * 0.001m; }
        public Volt QUV4Voltage { get => this.GetU16<Volt>(130, Volt.Deci); }
        public decimal QUV4ValuevarPercentageRatedVA { get => this.GetS16(132) * 0.001m; }
        public short QUKValue { get => this.GetS16(134); }
        public ushort QUTimeConstant { get => this.GetU16(136); }
        public ushort Miscellaneous { get => this.GetU16(138); }
        public ushort RatedVoltageKorea { get => this.GetU16(140); }
        public ushort ResponseTimeKorea { get => this.GetU16(142); }
        public bool PUcurveEnabled { get => this.GetBool(this.GetU16(144), 1, 0, true); }
        public TimeSpan Powerchangerate { get => this.GetU16(146, TimeSpan.FromSeconds(1d)); }
        public Volt PUV1Voltage { get => this.GetU16<Volt>(148, Volt.Deci); }
        public decimal PUV1ValuePDividedByPn { get => this.GetS16(150) * 0.001m; }
        public Volt PUV2Voltage { get => this.GetU16<Volt>(152, Volt.Deci); }
        public decimal PUV2ValuePDividedByPn { get => this.GetS16(154) * 0.001m; }
        public Volt PUV3Voltage { get => this.GetU16<Volt>(156, Volt.Deci); }
        public decimal PUV3ValuePDividedByPn { get => this.GetS16(158) * 0.001m; }
        public Volt PUV4Voltage { get => this.GetU16<Volt>(160, Volt.Deci); }
        public decimal PUV4ValuePDividedByPn { get => this.GetS16(162) * 0.001m; }
        public decimal FixedPowerFactor { get => this.GetU16(164).ConvertToPowerFactor(); }
        public VoltAmpsReactive FixedReactivePower { get => this.GetS16<VoltAmpsReactive>(166, VoltAmpsReactive.Unit); }
        public decimal FixedActivePower { get => this.GetU16(168) * 0.001m; }
        public Volt GridLimitByVolStartVol { get => this.GetU16<Volt>(170, Volt.Deci); }
        public decimal GridLimitByVolStartPer { get => this.GetU16(172) * 0.01m; }
        public ushort GridLimitByVolSlope { get => this.GetU16(174); }
        public bool AutotestEnable { get => this.GetBool(this.GetU16(176), 1, 0, false); }
        public ushort AutoTeststep { get => this.GetU16(178); }
        public ushort UwItalyFreqMode { get => this.GetU16(180); }
        public bool AllPowerCurveDisable { get => this.GetBool(this.GetU16(182), 1, 0, false); }
        public decimal L1phasefixedactivePower { get => this.GetU16(184) * 0.001m; }
        public decimal L2phasefixedactivePower { get => this.GetU16(186) * 0.001m; }
        public decimal L3phasefixedactivePower { get => this.GetU16(188) * 0.001m; }
        public Volt GridVoltHighS3 { get => this.GetU16<Volt>(190, Volt.Deci); }
        public TimeSpan GridVoltHighS3Time { get => this.GetU16(192, TimeSpan.FromSeconds(0.02)); }
        public Volt GridVoltLowS3 { get => this.GetU16<Volt>(194, Volt.Deci); }
        public TimeSpan GridVoltLowS3Time { get => this.GetU16(196, TimeSpan.FromSeconds(0.02)); }
        public VRTMode ZvrtConfig { get => (VRTMode)this.GetU16(198); }
        public Volt LvrtStartVolt { get => this.GetU16<Volt>(200, Volt.Deci); }
        public Volt LvrtEndVolt { get => this.GetU16<Volt>(202, Volt.Deci); }
        public TimeSpan LvrtStartTripTime { get => this.GetU16(204, TimeSpan.FromSeconds(0.02)); }
        public TimeSpan LvrtEndTripTime { get => this.GetU16(206, TimeSpan.FromSeconds(0.02)); }
        public Volt LvrtTripLimitVolt { get => this.GetU16<Volt>(208, Volt.Deci); }
        public Volt HvrtStartVolt { get => this.GetU16<Volt>(210, Volt.Deci); }
        public Volt HvrtEndVolt { get => this.GetU16<Volt>(212, Volt.Deci); }
        public TimeSpan HvrtStartTripTime { get => this.GetU16(214, TimeSpan.FromSeconds(0.02)); }
        public TimeSpan HvrtEndTripTime { get => this.GetU16(216, TimeSpan.FromSeconds(0.02)); }
        public Volt HvrtTripLimitVolt { get => this.GetU16<Volt>(218, Volt.Deci); }
        public ushort PFTimeConstant { get => this.GetU16(220); }
        public ushort PowerFreqTimeConstant { get => this.GetU16(222); }
        public ushort PUTimeConstant { get => this.GetU16(224); }
    }
}
