namespace Quanotia.Bands.Inverter
{
    using Quanotia.Contracts.Telemetry;

    using Quanotia.Units;
    using System;
    using System.CodeDom.Compiler;

    /// <summary>
    /// Band of type BandES + BandESC + BandESF + ESGridSafety + ES12
    /// </summary>
    /// <remarks>
    /// Object of this type wrap around a byte[] buffer which represent one data backed Band object in a Inverter.
    /// The properties will get and set the value of this buffer without making any further copies of the buffer.
    /// Allowing for very fast serialisation and deserialisation of Band instances.
    /// </remarks>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGridSafety12 : DataBackedBand, IBandESGridSafety
    {
                #region Constructors
        /// <summary>
        /// Create a blank BandESGridSafety12
        /// </summary>
        public BandESGridSafety12() : base(BandForge.GetMetadataFor<BandESGridSafety12>(), false)
        { }

        /// <summary>
        /// Create a BandESGridSafety12 from a byte array
        /// </summary>
        /// <param name="bytes">The byte array will be used directly as the internal buffer, we will not make a copy of the data</param>
        public BandESGridSafety12(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGridSafety12>())
        {}

        /// <summary>
        /// Create a BandESGridSafety12 from a string encoded base64 byte array
        /// </summary>
        /// <param name="encodedBytes">The string will be decoded into a byte[] which will be used as the interal buffer</param>
        public BandESGridSafety12(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGridSafety12>())
        {}
        #endregion

        #region Methods
        /// <summary>
        /// Grid1 High Voltage in S1
        /// </summary>
        public Volt GridVoltHighS1
        {
            get => GetU16<Volt>(0, Volt.Deci);
        }
        /// <summary>
        /// Grid1 High Voltage in S1 Time
        /// </summary>
        public System.TimeSpan GridVoltHighS1Time
        {
            get => GetU16(2, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Grid1 Low Voltage in S1
        /// </summary>
        public Volt GridVoltLowS1
        {
            get => GetU16<Volt>(4, Volt.Deci);
        }
        /// <summary>
        /// Grid1 Low Voltage in S1 Time
        /// </summary>
        public System.TimeSpan GridVoltLowS1Time
        {
            get => GetU16(6, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Grid1 High Voltage in S2
        /// </summary>
        public Volt GridVoltHighS2
        {
            get => GetU16<Volt>(8, Volt.Deci);
        }
        /// <summary>
        /// Grid1 High Voltage in S2 Time
        /// </summary>
        public System.TimeSpan GridVoltHighS2Time
        {
            get => GetU16(10, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Grid1 Low Voltage in S2
        /// </summary>
        public Volt GridVoltLowS2
        {
            get => GetU16<Volt>(12, Volt.Deci);
        }
        /// <summary>
        /// Grid1 Low Voltage in S2 Time
        /// </summary>
        public System.TimeSpan GridVoltLowS2Time
        {
            get => GetU16(14, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Grid Voltage Quality
        /// </summary>
        public Volt GridVoltQuality
        {
            get => GetU16<Volt>(16, Volt.Deci);
        }
        /// <summary>
        /// Grid Frequency High in S1
        /// </summary>
        public Frequency GridFreqHighS1
        {
            get => GetU16<Frequency>(18, Frequency.Centi);
        }
        /// <summary>
        /// Grid Frequency High in S1 Time
        /// </summary>
        public System.TimeSpan GridFreqHighS1Time
        {
            get => GetU16(20, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Grid Frequency Low in S1
        /// </summary>
        public Frequency GridFreqLowS1
        {
            get => GetU16<Frequency>(22, Frequency.Centi);
        }
        /// <summary>
        /// Grid Frequency Low in S1 Time
        /// </summary>
        public System.TimeSpan GridFreqLowS1Time
        {
            get => GetU16(24, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Grid Frequency High in S2
        /// </summary>
        public Frequency GridFreqHighS2
        {
            get => GetU16<Frequency>(26, Frequency.Centi);
        }
        /// <summary>
        /// Grid Frequency High in S2 Time
        /// </summary>
        public System.TimeSpan GridFreqHighS2Time
        {
            get => GetU16(28, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Grid Frequency Low in S2
        /// </summary>
        public Frequency GridFreqLowS2
        {
            get => GetU16<Frequency>(30, Frequency.Centi);
        }
        /// <summary>
        /// Grid Frequency Low in S2 Time
        /// </summary>
        public System.TimeSpan GridFreqLowS2Time
        {
            get => GetU16(32, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Phase A immediate disconnection high voltage threshold
        /// </summary>
        public Volt GridVoltHigh
        {
            get => GetU16<Volt>(34, Volt.Deci);
        }
        /// <summary>
        /// Phase A immediate disconnection low voltage threshold
        /// </summary>
        public Volt GridVoltLow
        {
            get => GetU16<Volt>(36, Volt.Deci);
        }
        /// <summary>
        /// Phase A immediate disconnection high frequency threshold
        /// </summary>
        public Frequency GridFreqHigh
        {
            get => GetU16<Frequency>(38, Frequency.Centi);
        }
        /// <summary>
        /// Phase A immediate disconnection low frequency threshold
        /// </summary>
        public Frequency GridFreqLow
        {
            get => GetU16<Frequency>(40, Frequency.Centi);
        }
        /// <summary>
        /// Start up time after grid power up
        /// </summary>
        public System.TimeSpan GridStartTime
        {
            get => GetU16(42, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// Phase A immediate reconnection high voltage threshold after passive anti-islanding
        /// protection
        /// </summary>
        public Volt GridVoltRecoverHigh
        {
            get => GetU16<Volt>(44, Volt.Deci);
        }
        /// <summary>
        /// Phase A immediate reconnection low voltage threshold after passive anti-islanding
        /// protection
        /// </summary>
        public Volt GridVoltRecoverLow
        {
            get => GetU16<Volt>(46, Volt.Deci);
        }
        /// <summary>
        /// Phase A immediate reconnection high frequency threshold after passive anti-islanding
        /// protection
        /// </summary>
        public Frequency GridFreqRecoverHigh
        {
            get => GetU16<Frequency>(48, Frequency.Centi);
        }
        /// <summary>
        /// Phase A immediate reconnection low frequency threshold after passive anti-islanding
        /// protection
        /// </summary>
        public Frequency GridFreqRecoverLow
        {
            get => GetU16<Frequency>(50, Frequency.Centi);
        }
        /// <summary>
        /// Start up time after disconnection fault occurs
        /// </summary>
        public System.TimeSpan GridRecoverTime
        {
            get => GetU16(52, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// Reserved 0xB173
        /// </summary>
        public ushort Reserved0xB173
        {
            get => GetU16(54);
        }
        /// <summary>
        /// Power ramp up speed for inverter
        /// </summary>
        public System.TimeSpan PowerRateLimitGenerate
        {
            get => GetU16(56, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// Afc: Reconnect time after Grid returns to normal range
        /// </summary>
        public System.TimeSpan PowerRateLimitReconnect
        {
            get => GetU16(58, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// Power ramp down speed for inverter in case of abnormity
        /// </summary>
        public System.TimeSpan PowerRateLimitReduction
        {
            get => GetU16(60, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// Grid Protection Enable Or Disable
        /// </summary>
        public bool GridProtect
        {
            get => GetBool(GetU16(62), 1, 0, true);
        }
        /// <summary>
        /// Disable Or Enable Limit Power According to Frequency
        /// </summary>
        public bool PowerSlopeEnable
        {
            get => GetBool(GetU16(64), 1, 0, true);
        }
        /// <summary>
        /// Cos Phi: Enable Or Disable Cos Phi Curve
        /// </summary>
        public bool CosPhiEnableCurve
        {
            get => GetBool(GetU16(66), 1, 0, false);
        }
        /// <summary>
        /// Cos Phi: Active Power percentage 1 with Pref with precision 0.001%/Bit
        /// </summary>
        public decimal CosPhiPointAPowerPercent
        {
            get => GetU16(68) * 0.001M;
        }
        /// <summary>
        /// Cos Phi: Power factor positive value with precision 0.01%/Bit
        /// </summary>
        public decimal CosPhiPointAPowerFactor
        {
            get => GetU16(70) * 0.01M;
        }
        /// <summary>
        /// Cos Phi: Active Power percentage 2 with Pref with precision 0.001%/Bit
        /// </summary>
        public decimal CosPhiPointBPowerPercent
        {
            get => GetU16(72) * 0.001M;
        }
        /// <summary>
        /// Cos Phi: Power factor positive value with precision 0.01%/Bit
        /// </summary>
        public decimal CosPhiPointBPowerFactor
        {
            get => GetU16(74) * 0.01M;
        }
        /// <summary>
        /// Cos Phi: Active Power percentage 3 with Pref with precision 0.001%/Bit
        /// </summary>
        public decimal CosPhiPointCPowerPercent
        {
            get => GetU16(76) * 0.001M;
        }
        /// <summary>
        /// Cos Phi: Power factor positive value with precision 0.01%/Bit
        /// </summary>
        public decimal CosPhiPointCPowerFactor
        {
            get => GetU16(78) * 0.01M;
        }
        /// <summary>
        /// Cos Phi: LockIn Voltage
        /// </summary>
        public Volt CosPhiLockinVoltage
        {
            get => GetU16<Volt>(80, Volt.Deci);
        }
        /// <summary>
        /// Cos Phi: LockOut Voltage
        /// </summary>
        public Volt CosPhiLockoutVoltage
        {
            get => GetU16<Volt>(82, Volt.Deci);
        }
        /// <summary>
        /// Cos Phi: LockOut Power Percentage
        /// </summary>
        public decimal CosPhiLockoutPowerPercent
        {
            get => GetS16(84) * 0.001M;
        }
        /// <summary>
        /// Power and Frequency Curve function enable or disable
        /// </summary>
        public bool PowerAndFrequencyCurveEnabled
        {
            get => GetBool(GetU16(86), 1, 0, true);
        }
        /// <summary>
        /// Frequency for freeze Delta boost change rate under PM mode
        /// </summary>
        public Frequency FfrozenDCHFrequencyOfPm
        {
            get => GetU16<Frequency>(88, Frequency.Centi);
        }
        /// <summary>
        /// Frequency for freeze Delta charge change rate under PM mode
        /// </summary>
        public Frequency FfrozenCHFrequencyOfPm
        {
            get => GetU16<Frequency>(90, Frequency.Centi);
        }
        /// <summary>
        /// Boost stopping frequency related to PF under PM mode
        /// </summary>
        public Frequency FstopDCH
        {
            get => GetU16<Frequency>(92, Frequency.Centi);
        }
        /// <summary>
        /// Charge stopping frequency related to PF under PM mode
        /// </summary>
        public Frequency FstopCH
        {
            get => GetU16<Frequency>(94, Frequency.Centi);
        }
        /// <summary>
        /// PF: MaintainTime, the full power output holding time before power adjustment
        /// </summary>
        public System.TimeSpan RecoveryWaitingTime
        {
            get => GetU16(96, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// Fmin2, this is the up limit of 50.2Hz
        /// </summary>
        public Frequency RecoveryFrequency1
        {
            get => GetU16<Frequency>(98, Frequency.Centi);
        }
        /// <summary>
        /// F2, the up limit of 50.05Hz
        /// </summary>
        public Frequency RecoveryFrequency2
        {
            get => GetU16<Frequency>(100, Frequency.Centi);
        }
        /// <summary>
        /// PF: FsetReturnTime, Delay time for reaching the final power after the grid meet the requirement
        /// </summary>
        public System.TimeSpan RecoveryHoldTime
        {
            get => GetU16(102, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// PF: Smooth reset mode
        /// </summary>
        public FPSetting FPSetting
        {
            get => ((FPSetting)(GetU16(104)));
        }
        /// <summary>
        /// Over Frequency Derating Power, Unit W/Hz , with precision to 0.001 W/Hz/W
        /// </summary>
        public decimal OverFrequencySlopePercHz
        {
            get => GetS16(106) * 0.001M;
        }
        /// <summary>
        /// Under Frequency Derating Power, Unit W/Hz, with precision to 0.001 W/Hz/W.
        /// </summary>
        public decimal UnderFrequencySlopePercHz
        {
            get => GetS16(108) * 0.001M;
        }
        /// <summary>
        /// F(W) restore power value Percentage
        /// </summary>
        public decimal FPrecoverPowerPerc
        {
            get => GetS16(110) * 0.001M;
        }
        /// <summary>
        /// Enable Or Disable QU Curve
        /// </summary>
        public bool QUCurveEnable
        {
            get => GetBool(GetU16(112), 1, 0, false);
        }
        /// <summary>
        /// QU Curve Lock In Power Percentage
        /// </summary>
        public decimal QULockInPowerPerc
        {
            get => GetU16(114) * 0.001M;
        }
        /// <summary>
        /// QU Curve Lock Out Power Percentage
        /// </summary>
        public decimal QULockOutPowerPerc
        {
            get => GetU16(116) * 0.001M;
        }
        /// <summary>
        /// QU Curve voltage Point V1
        /// </summary>
        public Volt QUV1Voltage
        {
            get => GetU16<Volt>(118, Volt.Deci);
        }
        /// <summary>
        /// QU Curve value Point P1, signed value, with percentage of rated VA and precision of 0.001%/Var.
        /// </summary>
        public decimal QUV1ValueVarPercentageRatedVA
        {
            get => GetS16(120) * 0.001M;
        }
        /// <summary>
        /// QU Curve voltage Point V2
        /// </summary>
        public Volt QUV2Voltage
        {
            get => GetU16<Volt>(122, Volt.Deci);
        }
        /// <summary>
        /// QU Curve value Point P2, signed value, with percentage of rated VA and precision of 0.001%/Var.
        /// </summary>
        public decimal QUV2ValuevarPercentageRatedVA
        {
            get => GetS16(124) * 0.001M;
        }
        /// <summary>
        /// QU Curve voltage Point V3
        /// </summary>
        public Volt QUV3Voltage
        {
            get => GetU16<Volt>(126, Volt.Deci);
        }
        /// <summary>
        /// QU Curve value Point P3, signed value, with percentage of rated VA and precision
        /// of 0.001%/Var.
        /// </summary>
        public decimal QUV3ValuevarPercentageRatedVA
        {
            get => GetS16(128) * 0.001M;
        }
        /// <summary>
        /// QU Curve voltage Point V4
        /// </summary>
        public Volt QUV4Voltage
        {
            get => GetU16<Volt>(130, Volt.Deci);
        }
        /// <summary>
        /// QU Curve value Point P4, signed value, with percentage of rated VA and precision of 0.001%/Var.
        /// </summary>
        public decimal QUV4ValuevarPercentageRatedVA
        {
            get => GetS16(132) * 0.001M;
        }
        /// <summary>
        /// QU Curve adjustment coefficient
        /// </summary>
        public short QUKValue
        {
            get => GetS16(134);
        }
        /// <summary>
        /// QU Curve reactive power response time constant
        /// </summary>
        public ushort QUTimeConstant
        {
            get => GetU16(136);
        }
        /// <summary>
        /// Miscellaneous Options
        /// </summary>
        public ushort Miscellaneous
        {
            get => GetU16(138);
        }
        /// <summary>
        /// Rated Voltage For South Korea Specific Voltage Range
        /// </summary>
        public ushort RatedVoltageKorea
        {
            get => GetU16(140);
        }
        /// <summary>
        /// StableTime For South Korea Specific Voltage Range
        /// </summary>
        public ushort ResponseTimeKorea
        {
            get => GetU16(142);
        }
        /// <summary>
        /// PU curve enable or disable bit
        /// </summary>
        public bool PUcurveEnabled
        {
            get => GetBool(GetU16(144), 1, 0, true);
        }
        /// <summary>
        /// Limited Power Change Rate, with precision 0.01%Pn/s
        /// </summary>
        public System.TimeSpan Powerchangerate
        {
            get => GetU16(146, TimeSpan.FromSeconds(1));
        }
        /// <summary>
        /// PU curve voltage point V1, with precision 0.1V
        /// </summary>
        public Volt PUV1Voltage
        {
            get => GetU16<Volt>(148, Volt.Deci);
        }
        /// <summary>
        /// PU curve value Point P1, expressed in average rated power, with precision
        /// 0.001% /Bit
        /// </summary>
        public decimal PUV1ValuePDividedByPn
        {
            get => GetS16(150) * 0.001M;
        }
        /// <summary>
        /// PU curve voltage point V2, with precision 0.1V
        /// </summary>
        public Volt PUV2Voltage
        {
            get => GetU16<Volt>(152, Volt.Deci);
        }
        /// <summary>
        /// PU curve value Point P2, expressed in average rated power, with precision
        /// 0.001% /Bit
        /// </summary>
        public decimal PUV2ValuePDividedByPn
        {
            get => GetS16(154) * 0.001M;
        }
        /// <summary>
        /// PU curve voltage point V3, with precision 0.1V
        /// </summary>
        public Volt PUV3Voltage
        {
            get => GetU16<Volt>(156, Volt.Deci);
        }
        /// <summary>
        /// PU curve value Point P3, expressed in average rated power, with precision
        /// 0.001% /Bit
        /// </summary>
        public decimal PUV3ValuePDividedByPn
        {
            get => GetS16(158) * 0.001M;
        }
        /// <summary>
        /// PU curve voltage point V4, with precision 0.1V
        /// </summary>
        public Volt PUV4Voltage
        {
            get => GetU16<Volt>(160, Volt.Deci);
        }
        /// <summary>
        /// PU curve value Point P4, expressed in average rated power, with precision
        /// 0.001% /Bit
        /// </summary>
        public decimal PUV4ValuePDividedByPn
        {
            get => GetS16(162) * 0.001M;
        }
        /// <summary>
        /// fixed power factor (pf), divide by 10000 to restore.
        /// </summary>
        public decimal FixedPowerFactor
        {
            get => ConversionHelpers.ConvertToPowerFactor(GetU16(164));
        }
        /// <summary>
        /// fixed reactive power (var), unit of Var
        /// </summary>
        public VoltAmpsReactive FixedReactivePower
        {
            get => GetS16<VoltAmpsReactive>(166, VoltAmpsReactive.Unit);
        }
        /// <summary>
        /// Fixed Active Power
        /// </summary>
        public decimal FixedActivePower
        {
            get => GetU16(168) * 0.001M;
        }
        /// <summary>
        /// Grid Limit By Volatge: StartVol, rated volatge percentage
        /// </summary>
        public Volt GridLimitByVolStartVol
        {
            get => GetU16<Volt>(170, Volt.Deci);
        }
        /// <summary>
        /// Grid Limit By Volatge: StartPer, StartVol, rated volatge percentage
        /// </summary>
        public decimal GridLimitByVolStartPer
        {
            get => GetU16(172) * 0.01M;
        }
        /// <summary>
        /// Grid Limit By Volatge: Slope, rated Power Percentage/0.1V
        /// </summary>
        public ushort GridLimitByVolSlope
        {
            get => GetU16(174);
        }
        /// <summary>
        /// Autotest Enable Or Disable.
        /// </summary>
        public bool AutotestEnable
        {
            get => GetBool(GetU16(176), 1, 0, false);
        }
        /// <summary>
        /// Autotest pushes down the limit of each step every time
        /// The test is passed, that is, the test increment of each step.
        /// The unit is 1%, and the real value is multiplied by 0.01
        /// </summary>
        public ushort AutoTeststep
        {
            get => GetU16(178);
        }
        /// <summary>
        /// Special Requirement  0: Default 1.Sweden  2.Italy
        /// </summary>
        public ushort UwItalyFreqMode
        {
            get => GetU16(180);
        }
        /// <summary>
        /// Disable All Power Curve Enable or Disable.
        /// </summary>
        public bool AllPowerCurveDisable
        {
            get => GetBool(GetU16(182), 1, 0, false);
        }
        /// <summary>
        /// L1 phase fixed active power control
        /// </summary>
        public decimal L1phasefixedactivePower
        {
            get => GetU16(184) * 0.001M;
        }
        /// <summary>
        /// L2 phase fixed active power control
        /// </summary>
        public decimal L2phasefixedactivePower
        {
            get => GetU16(186) * 0.001M;
        }
        /// <summary>
        /// L3 phase fixed active power control
        /// </summary>
        public decimal L3phasefixedactivePower
        {
            get => GetU16(188) * 0.001M;
        }
        /// <summary>
        /// Grid1 High Voltage in S3
        /// </summary>
        public Volt GridVoltHighS3
        {
            get => GetU16<Volt>(190, Volt.Deci);
        }
        /// <summary>
        /// Grid1 High Voltage in S3 Time
        /// </summary>
        public System.TimeSpan GridVoltHighS3Time
        {
            get => GetU16(192, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// Grid1 Low Voltage in S3
        /// </summary>
        public Volt GridVoltLowS3
        {
            get => GetU16<Volt>(194, Volt.Deci);
        }
        /// <summary>
        /// Grid1 Low Voltage in S3 Time
        /// </summary>
        public System.TimeSpan GridVoltLowS3Time
        {
            get => GetU16(196, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// LVRT/HVRT(ZVRT) Config
        /// </summary>
        public VRTMode ZvrtConfig
        {
            get => ((VRTMode)(GetU16(198)));
        }
        /// <summary>
        /// LVRT(ZVRT) Start Voltage Triplimit 
        /// </summary>
        public Volt LvrtStartVolt
        {
            get => GetU16<Volt>(200, Volt.Deci);
        }
        /// <summary>
        /// LVRT(ZVRT) End voltage reset 
        /// </summary>
        public Volt LvrtEndVolt
        {
            get => GetU16<Volt>(202, Volt.Deci);
        }
        /// <summary>
        /// LVRT(ZVRT) Start Triplimit time 
        /// </summary>
        public System.TimeSpan LvrtStartTripTime
        {
            get => GetU16(204, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// LVRT(ZVRT) End Triplimit time 
        /// </summary>
        public System.TimeSpan LvrtEndTripTime
        {
            get => GetU16(206, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// LVRT(ZVRT) Triplimit voltage threshold 
        /// </summary>
        public Volt LvrtTripLimitVolt
        {
            get => GetU16<Volt>(208, Volt.Deci);
        }
        /// <summary>
        /// HVRT Start voltage 
        /// </summary>
        public Volt HvrtStartVolt
        {
            get => GetU16<Volt>(210, Volt.Deci);
        }
        /// <summary>
        /// HVRT End voltage 
        /// </summary>
        public Volt HvrtEndVolt
        {
            get => GetU16<Volt>(212, Volt.Deci);
        }
        /// <summary>
        /// HVRT Start Triplimit time 
        /// </summary>
        public System.TimeSpan HvrtStartTripTime
        {
            get => GetU16(214, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// HVRT End Triplimit time 
        /// </summary>
        public System.TimeSpan HvrtEndTripTime
        {
            get => GetU16(216, TimeSpan.FromSeconds(0.02));
        }
        /// <summary>
        /// HVRT Triplimit voltage threshold 
        /// </summary>
        public Volt HvrtTripLimitVolt
        {
            get => GetU16<Volt>(218, Volt.Deci);
        }
        /// <summary>
        /// PfTimeConstant
        /// </summary>
        public ushort PFTimeConstant
        {
            get => GetU16(220);
        }
        /// <summary>
        /// PowerFreqTimeConstant
        /// </summary>
        public ushort PowerFreqTimeConstant
        {
            get => GetU16(222);
        }
        /// <summary>
        /// PuTimeConstant
        /// </summary>
        public ushort PUTimeConstant
        {
            get => GetU16(224);
        }
        #endregion
    }
}
