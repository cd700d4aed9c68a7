using System;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    // GENERATED EXCLUSIVELY BY THE QUANOTIA BAND GENERATOR
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGridSafety : DataBackedBand, IBandESGridSafety
    {
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESGridSafety() : 
            base(BandForge.GetMetadataFor<BandESGridSafety>(), false)
        {
                
            }
            
        /// <summary>
        /// Generated constructor
        /// </summary>
        /// <param name="bytes"></param>
        public BandESGridSafety(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandESGridSafety>())
        {
                
        }
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESGridSafety(string encodedBytes) :
            base(encodedBytes, BandForge.GetMetadataFor<BandESGridSafety>())
        {
                
        }

        /// <summary>
        /// Generated Parameter 'GridVoltHighS1'
        /// </summary>
        public Volt GridVoltHighS1 { get { return GetU16<Volt>(0, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridVoltHighS1Time'
        /// </summary>
        public TimeSpan GridVoltHighS1Time { get { return GetU16(2, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridVoltLowS1'
        /// </summary>
        public Volt GridVoltLowS1 { get { return GetU16<Volt>(4, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridVoltLowS1Time'
        /// </summary>
        public TimeSpan GridVoltLowS1Time { get { return GetU16(6, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridVoltHighS2'
        /// </summary>
        public Volt GridVoltHighS2 { get { return GetU16<Volt>(8, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridVoltHighS2Time'
        /// </summary>
        public TimeSpan GridVoltHighS2Time { get { return GetU16(10, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridVoltLowS2'
        /// </summary>
        public Volt GridVoltLowS2 { get { return GetU16<Volt>(12, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridVoltLowS2Time'
        /// </summary>
        public TimeSpan GridVoltLowS2Time { get { return GetU16(14, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridVoltQuality'
        /// </summary>
        public Volt GridVoltQuality { get { return GetU16<Volt>(16, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridFreqHighS1'
        /// </summary>
        public Frequency GridFreqHighS1 { get { return GetU16<Frequency>(18, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'GridFreqHighS1Time'
        /// </summary>
        public TimeSpan GridFreqHighS1Time { get { return GetU16(20, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridFreqLowS1'
        /// </summary>
        public Frequency GridFreqLowS1 { get { return GetU16<Frequency>(22, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'GridFreqLowS1Time'
        /// </summary>
        public TimeSpan GridFreqLowS1Time { get { return GetU16(24, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridFreqHighS2'
        /// </summary>
        public Frequency GridFreqHighS2 { get { return GetU16<Frequency>(26, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'GridFreqHighS2Time'
        /// </summary>
        public TimeSpan GridFreqHighS2Time { get { return GetU16(28, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridFreqLowS2'
        /// </summary>
        public Frequency GridFreqLowS2 { get { return GetU16<Frequency>(30, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'GridFreqLowS2Time'
        /// </summary>
        public TimeSpan GridFreqLowS2Time { get { return GetU16(32, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridVoltHigh'
        /// </summary>
        public Volt GridVoltHigh { get { return GetU16<Volt>(34, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridVoltLow'
        /// </summary>
        public Volt GridVoltLow { get { return GetU16<Volt>(36, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridFreqHigh'
        /// </summary>
        public Frequency GridFreqHigh { get { return GetU16<Frequency>(38, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'GridFreqLow'
        /// </summary>
        public Frequency GridFreqLow { get { return GetU16<Frequency>(40, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'GridStartTime'
        /// </summary>
        public TimeSpan GridStartTime { get { return GetU16(42, TimeSpan.FromSeconds(1)); } }

        /// <summary>
        /// Generated Parameter 'GridVoltRecoverHigh'
        /// </summary>
        public Volt GridVoltRecoverHigh { get { return GetU16<Volt>(44, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridVoltRecoverLow'
        /// </summary>
        public Volt GridVoltRecoverLow { get { return GetU16<Volt>(46, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridFreqRecoverHigh'
        /// </summary>
        public Frequency GridFreqRecoverHigh { get { return GetU16<Frequency>(48, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'GridFreqRecoverLow'
        /// </summary>
        public Frequency GridFreqRecoverLow { get { return GetU16<Frequency>(50, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'GridRecoverTime'
        /// </summary>
        public TimeSpan GridRecoverTime { get { return GetU16(52, TimeSpan.FromSeconds(1)); } }

        /// <summary>
        /// Generated Parameter 'Reserved0xB173'
        /// </summary>
        public UInt16 Reserved0xB173 { get { return GetU16(54); } }

        /// <summary>
        /// Generated Parameter 'PowerRateLimitGenerate'
        /// </summary>
        public TimeSpan PowerRateLimitGenerate { get { return GetU16(56, TimeSpan.FromSeconds(1)); } }

        /// <summary>
        /// Generated Parameter 'PowerRateLimitReconnect'
        /// </summary>
        public TimeSpan PowerRateLimitReconnect { get { return GetU16(58, TimeSpan.FromSeconds(1)); } }

        /// <summary>
        /// Generated Parameter 'PowerRateLimitReduction'
        /// </summary>
        public TimeSpan PowerRateLimitReduction { get { return GetU16(60, TimeSpan.FromSeconds(1)); } }

        /// <summary>
        /// Generated Parameter 'GridProtect'
        /// </summary>
        public Boolean GridProtect { get { return GetBool(GetU16(62), 1, 0, true); } }

        /// <summary>
        /// Generated Parameter 'PowerSlopeEnable'
        /// </summary>
        public Boolean PowerSlopeEnable { get { return GetBool(GetU16(64), 1, 0, true); } }

        /// <summary>
        /// Generated Parameter 'CosPhiEnableCurve'
        /// </summary>
        public Boolean CosPhiEnableCurve { get { return GetBool(GetU16(66), 1, 0, false); } }

        /// <summary>
        /// Generated Parameter 'CosPhiPointAPowerPercent'
        /// </summary>
        public Decimal CosPhiPointAPowerPercent { get { return GetU16(68) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'CosPhiPointAPowerFactor'
        /// </summary>
        public Decimal CosPhiPointAPowerFactor { get { return GetU16(70) * 0.01M; } }

        /// <summary>
        /// Generated Parameter 'CosPhiPointBPowerPercent'
        /// </summary>
        public Decimal CosPhiPointBPowerPercent { get { return GetU16(72) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'CosPhiPointBPowerFactor'
        /// </summary>
        public Decimal CosPhiPointBPowerFactor { get { return GetU16(74) * 0.01M; } }

        /// <summary>
        /// Generated Parameter 'CosPhiPointCPowerPercent'
        /// </summary>
        public Decimal CosPhiPointCPowerPercent { get { return GetU16(76) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'CosPhiPointCPowerFactor'
        /// </summary>
        public Decimal CosPhiPointCPowerFactor { get { return GetU16(78) * 0.01M; } }

        /// <summary>
        /// Generated Parameter 'CosPhiLockinVoltage'
        /// </summary>
        public Volt CosPhiLockinVoltage { get { return GetU16<Volt>(80, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'CosPhiLockoutVoltage'
        /// </summary>
        public Volt CosPhiLockoutVoltage { get { return GetU16<Volt>(82, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'CosPhiLockoutPowerPercent'
        /// </summary>
        public Decimal CosPhiLockoutPowerPercent { get { return GetS16(84) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'PowerAndFrequencyCurveEnabled'
        /// </summary>
        public Boolean PowerAndFrequencyCurveEnabled { get { return GetBool(GetU16(86), 1, 0, true); } }

        /// <summary>
        /// Generated Parameter 'FfrozenDCHFrequencyOfPm'
        /// </summary>
        public Frequency FfrozenDCHFrequencyOfPm { get { return GetU16<Frequency>(88, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'FfrozenCHFrequencyOfPm'
        /// </summary>
        public Frequency FfrozenCHFrequencyOfPm { get { return GetU16<Frequency>(90, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'FstopDCH'
        /// </summary>
        public Frequency FstopDCH { get { return GetU16<Frequency>(92, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'FstopCH'
        /// </summary>
        public Frequency FstopCH { get { return GetU16<Frequency>(94, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'RecoveryWaitingTime'
        /// </summary>
        public TimeSpan RecoveryWaitingTime { get { return GetU16(96, TimeSpan.FromSeconds(1)); } }

        /// <summary>
        /// Generated Parameter 'RecoveryFrequency1'
        /// </summary>
        public Frequency RecoveryFrequency1 { get { return GetU16<Frequency>(98, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'RecoveryFrequency2'
        /// </summary>
        public Frequency RecoveryFrequency2 { get { return GetU16<Frequency>(100, Frequency.Centi); } }

        /// <summary>
        /// Generated Parameter 'RecoveryHoldTime'
        /// </summary>
        public TimeSpan RecoveryHoldTime { get { return GetU16(102, TimeSpan.FromSeconds(1)); } }

        /// <summary>
        /// Generated Parameter 'FPSetting'
        /// </summary>
        public FPSetting FPSetting { get { return ((FPSetting)(GetU16(104))); } }

        /// <summary>
        /// Generated Parameter 'OverFrequencySlopePercHz'
        /// </summary>
        public Decimal OverFrequencySlopePercHz { get { return GetS16(106) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'UnderFrequencySlopePercHz'
        /// </summary>
        public Decimal UnderFrequencySlopePercHz { get { return GetS16(108) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'FPrecoverPowerPerc'
        /// </summary>
        public Decimal FPrecoverPowerPerc { get { return GetS16(110) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'QUCurveEnable'
        /// </summary>
        public Boolean QUCurveEnable { get { return GetBool(GetU16(112), 1, 0, false); } }

        /// <summary>
        /// Generated Parameter 'QULockInPowerPerc'
        /// </summary>
        public Decimal QULockInPowerPerc { get { return GetU16(114) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'QULockOutPowerPerc'
        /// </summary>
        public Decimal QULockOutPowerPerc { get { return GetU16(116) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'QUV1Voltage'
        /// </summary>
        public Volt QUV1Voltage { get { return GetU16<Volt>(118, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'QUV1ValueVarPercentageRatedVA'
        /// </summary>
        public Decimal QUV1ValueVarPercentageRatedVA { get { return GetS16(120) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'QUV2Voltage'
        /// </summary>
        public Volt QUV2Voltage { get { return GetU16<Volt>(122, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'QUV2ValuevarPercentageRatedVA'
        /// </summary>
        public Decimal QUV2ValuevarPercentageRatedVA { get { return GetS16(124) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'QUV3Voltage'
        /// </summary>
        public Volt QUV3Voltage { get { return GetU16<Volt>(126, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'QUV3ValuevarPercentageRatedVA'
        /// </summary>
        public Decimal QUV3ValuevarPercentageRatedVA { get { return GetS16(128) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'QUV4Voltage'
        /// </summary>
        public Volt QUV4Voltage { get { return GetU16<Volt>(130, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'QUV4ValuevarPercentageRatedVA'
        /// </summary>
        public Decimal QUV4ValuevarPercentageRatedVA { get { return GetS16(132) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'QUKValue'
        /// </summary>
        public Int16 QUKValue { get { return GetS16(134); } }

        /// <summary>
        /// Generated Parameter 'QUTimeConstant'
        /// </summary>
        public UInt16 QUTimeConstant { get { return GetU16(136); } }

        /// <summary>
        /// Generated Parameter 'Miscellaneous'
        /// </summary>
        public UInt16 Miscellaneous { get { return GetU16(138); } }

        /// <summary>
        /// Generated Parameter 'RatedVoltageKorea'
        /// </summary>
        public UInt16 RatedVoltageKorea { get { return GetU16(140); } }

        /// <summary>
        /// Generated Parameter 'ResponseTimeKorea'
        /// </summary>
        public UInt16 ResponseTimeKorea { get { return GetU16(142); } }

        /// <summary>
        /// Generated Parameter 'PUcurveEnabled'
        /// </summary>
        public Boolean PUcurveEnabled { get { return GetBool(GetU16(144), 1, 0, true); } }

        /// <summary>
        /// Generated Parameter 'Powerchangerate'
        /// </summary>
        public TimeSpan Powerchangerate { get { return GetU16(146, TimeSpan.FromSeconds(1)); } }

        /// <summary>
        /// Generated Parameter 'PUV1Voltage'
        /// </summary>
        public Volt PUV1Voltage { get { return GetU16<Volt>(148, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'PUV1ValuePDividedByPn'
        /// </summary>
        public Decimal PUV1ValuePDividedByPn { get { return GetS16(150) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'PUV2Voltage'
        /// </summary>
        public Volt PUV2Voltage { get { return GetU16<Volt>(152, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'PUV2ValuePDividedByPn'
        /// </summary>
        public Decimal PUV2ValuePDividedByPn { get { return GetS16(154) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'PUV3Voltage'
        /// </summary>
        public Volt PUV3Voltage { get { return GetU16<Volt>(156, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'PUV3ValuePDividedByPn'
        /// </summary>
        public Decimal PUV3ValuePDividedByPn { get { return GetS16(158) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'PUV4Voltage'
        /// </summary>
        public Volt PUV4Voltage { get { return GetU16<Volt>(160, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'PUV4ValuePDividedByPn'
        /// </summary>
        public Decimal PUV4ValuePDividedByPn { get { return GetS16(162) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'FixedPowerFactor'
        /// </summary>
        public Decimal FixedPowerFactor { get { return ConversionHelpers.ConvertToPowerFactor(GetU16(164)); } }

        /// <summary>
        /// Generated Parameter 'FixedReactivePower'
        /// </summary>
        public VoltAmpsReactive FixedReactivePower { get { return GetS16<VoltAmpsReactive>(166, VoltAmpsReactive.Unit); } }

        /// <summary>
        /// Generated Parameter 'FixedActivePower'
        /// </summary>
        public Decimal FixedActivePower { get { return GetU16(168) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'GridLimitByVolStartVol'
        /// </summary>
        public Volt GridLimitByVolStartVol { get { return GetU16<Volt>(170, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridLimitByVolStartPer'
        /// </summary>
        public Decimal GridLimitByVolStartPer { get { return GetU16(172) * 0.01M; } }

        /// <summary>
        /// Generated Parameter 'GridLimitByVolSlope'
        /// </summary>
        public UInt16 GridLimitByVolSlope { get { return GetU16(174); } }

        /// <summary>
        /// Generated Parameter 'AutotestEnable'
        /// </summary>
        public Boolean AutotestEnable { get { return GetBool(GetU16(176), 1, 0, false); } }

        /// <summary>
        /// Generated Parameter 'AutoTeststep'
        /// </summary>
        public UInt16 AutoTeststep { get { return GetU16(178); } }

        /// <summary>
        /// Generated Parameter 'UwItalyFreqMode'
        /// </summary>
        public UInt16 UwItalyFreqMode { get { return GetU16(180); } }

        /// <summary>
        /// Generated Parameter 'AllPowerCurveDisable'
        /// </summary>
        public Boolean AllPowerCurveDisable { get { return GetBool(GetU16(182), 1, 0, false); } }

        /// <summary>
        /// Generated Parameter 'L1phasefixedactivePower'
        /// </summary>
        public Decimal L1phasefixedactivePower { get { return GetU16(184) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'L2phasefixedactivePower'
        /// </summary>
        public Decimal L2phasefixedactivePower { get { return GetU16(186) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'L3phasefixedactivePower'
        /// </summary>
        public Decimal L3phasefixedactivePower { get { return GetU16(188) * 0.001M; } }

        /// <summary>
        /// Generated Parameter 'GridVoltHighS3'
        /// </summary>
        public Volt GridVoltHighS3 { get { return GetU16<Volt>(190, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridVoltHighS3Time'
        /// </summary>
        public TimeSpan GridVoltHighS3Time { get { return GetU16(192, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'GridVoltLowS3'
        /// </summary>
        public Volt GridVoltLowS3 { get { return GetU16<Volt>(194, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'GridVoltLowS3Time'
        /// </summary>
        public TimeSpan GridVoltLowS3Time { get { return GetU16(196, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'ZvrtConfig'
        /// </summary>
        public VRTMode ZvrtConfig { get { return ((VRTMode)(GetU16(198))); } }

        /// <summary>
        /// Generated Parameter 'LvrtStartVolt'
        /// </summary>
        public Volt LvrtStartVolt { get { return GetU16<Volt>(200, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'LvrtEndVolt'
        /// </summary>
        public Volt LvrtEndVolt { get { return GetU16<Volt>(202, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'LvrtStartTripTime'
        /// </summary>
        public TimeSpan LvrtStartTripTime { get { return GetU16(204, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'LvrtEndTripTime'
        /// </summary>
        public TimeSpan LvrtEndTripTime { get { return GetU16(206, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'LvrtTripLimitVolt'
        /// </summary>
        public Volt LvrtTripLimitVolt { get { return GetU16<Volt>(208, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'HvrtStartVolt'
        /// </summary>
        public Volt HvrtStartVolt { get { return GetU16<Volt>(210, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'HvrtEndVolt'
        /// </summary>
        public Volt HvrtEndVolt { get { return GetU16<Volt>(212, Volt.Deci); } }

        /// <summary>
        /// Generated Parameter 'HvrtStartTripTime'
        /// </summary>
        public TimeSpan HvrtStartTripTime { get { return GetU16(214, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'HvrtEndTripTime'
        /// </summary>
        public TimeSpan HvrtEndTripTime { get { return GetU16(216, TimeSpan.FromSeconds(0.02D)); } }

        /// <summary>
        /// Generated Parameter 'HvrtTripLimitVolt'
        /// </summary>
        public Volt HvrtTripLimitVolt { get { return GetU16<Volt>(218, Volt.Deci); } }

    }
}
