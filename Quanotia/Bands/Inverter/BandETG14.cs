using System;
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETG14 : DataBackedBand, IBandETG
    {
        public BandETG14() : base(BandForge.GetMetadataFor<BandETG14>(), false)
        {
        }

        public BandETG14(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETG14>())
        {
        }

        public BandETG14(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETG14>())
        {
        }

        /// <summary>
        /// Grid Voltage High
        /// Modbus Address: 0x9119 in Inverter memory table
        /// </summary>
        public Volt GridVoltHighS1 => GetU16<Volt>(0, Volt.Deci);

        /// <summary>
        /// Grid Voltage High Time
        /// Modbus Address: 0x911A in Inverter memory table
        /// </summary>
        public TimeSpan GridVoltHighS1Time => GetU16(2, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// Grid Voltage Low
        /// Modbus Address: 0x911B in Inverter memory table
        /// </summary>
        public Volt GridVoltLowS1 => GetU16<Volt>(4, Volt.Deci);

        /// <summary>
        /// Grid Voltage Low Time
        /// Modbus Address: 0x911C in Inverter memory table
        /// </summary>
        public TimeSpan GridVoltLowS1Time => GetU16(6, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// Grid Voltage High2
        /// Modbus Address: 0x911D in Inverter memory table
        /// </summary>
        public Volt GridVoltHighS2 => GetU16<Volt>(8, Volt.Deci);

        /// <summary>
        /// Grid Voltage High Time2
        /// Modbus Address: 0x911E in Inverter memory table
        /// </summary>
        public TimeSpan GridVoltHighS2Time => GetU16(10, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// Grid Voltage Low2
        /// Modbus Address: 0x911F in Inverter memory table
        /// </summary>
        public Volt GridVoltLowS2 => GetU16<Volt>(12, Volt.Deci);

        /// <summary>
        /// Grid Voltage Low Time2
        /// Modbus Address: 0x9120 in Inverter memory table
        /// </summary>
        public TimeSpan GridVoltLowS2Time => GetU16(14, TimeSpan.FromSeconds(0.02));
        /// <summary>
        /// OV/LV detection to be replace the current country standard,(0:4:59.9) 
        /// Modbus Address: 0x9121 in Inverter memory table
        /// </summary>
        public Volt GridVoltQuality => GetU16<Volt>(16, Volt.Deci);

        /// <summary>
        /// Grid Frequency High
        /// Modbus Address: 0x9122 in Inverter memory table
        /// </summary>
        public Frequency GridFreqHighS1 => GetU16<Frequency>(18, Frequency.Centi);

        /// <summary>
        /// Grid Frequency High Time
        /// Modbus Address: 0x9123 in Inverter memory table
        /// </summary>
        public TimeSpan GridFreqHighS1Time => GetU16(20, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// Grid Frequency low
        /// Modbus Address: 0x9124 in Inverter memory table
        /// </summary>
        public Frequency GridFreqLowS1 => GetU16<Frequency>(22, Frequency.Centi);

        /// <summary>
        /// Grid Frequency low Time
        /// Modbus Address: 0x9125 in Inverter memory table
        /// </summary>
        public TimeSpan GridFreqLowS1Time => GetU16(24, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// Grid Frequency High
        /// Modbus Address: 0x9126 in Inverter memory table
        /// </summary>
        public Frequency GridFreqHighS2 => GetU16<Frequency>(26, Frequency.Centi);

        /// <summary>
        /// Grid Frequency High Time
        /// Modbus Address: 0x9127 in Inverter memory table
        /// </summary>
        public TimeSpan GridFreqHighS2Time => GetU16(28, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// Grid Frequency low
        /// Modbus Address: 0x9128 in Inverter memory table
        /// </summary>
        public Frequency GridFreqLowS2 => GetU16<Frequency>(30, Frequency.Centi);

        /// <summary>
        /// Grid Frequency low Time
        /// Modbus Address: 0x9129 in Inverter memory table
        /// </summary>
        public TimeSpan GridFreqLowS2Time => GetU16(32, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// Over Voltage 3
        /// Modbus Address: 0x912A in Inverter memory table
        /// </summary>
        public Volt GridVoltHigh => GetU16<Volt>(34, Volt.Deci);

        /// <summary>
        /// Under Voltage 3
        /// Modbus Address: 0x912c in Inverter memory table
        /// </summary>
        public Volt GridVoltLow => GetU16<Volt>(36, Volt.Deci);

        /// <summary>
        /// Over Frequency 3
        /// Modbus Address: 0x912E in Inverter memory table
        /// </summary>
        public Frequency GridFreqHigh => GetU16<Frequency>(38, Frequency.Centi);

        /// <summary>
        /// Under Frequency 3
        /// Modbus Address: 0x9130 in Inverter memory table
        /// </summary>
        public Frequency GridFreqLow => GetU16<Frequency>(40, Frequency.Centi);

        /// <summary>
        /// Time to Start condition after satisfied
        /// Modbus Address: 0x9132 in Inverter memory table
        /// </summary>
        public TimeSpan GridStartTime => GetU16(42, TimeSpan.FromSeconds(1));

        /// <summary>
        /// Over Voltage recover to Normal
        /// Modbus Address: 0x9133 in Inverter memory table
        /// </summary>
        public Volt GridVoltRecoverHigh => GetU16<Volt>(44, Volt.Deci);

        /// <summary>
        /// Under Voltage recover to Normal
        /// Modbus Address: 0x9135 in Inverter memory table
        /// </summary>
        public Volt GridVoltRecoverLow => GetU16<Volt>(46, Volt.Deci);

        /// <summary>
        /// Over Frequency recover to Normal
        /// Modbus Address: 0x9137 in Inverter memory table
        /// </summary>
        public Frequency GridFreqRecoverHigh => GetU16<Frequency>(48, Frequency.Centi);

        /// <summary>
        /// Under Frequency recover to Normal
        /// Modbus Address: 0x9139 in Inverter memory table
        /// </summary>
        public Frequency GridFreqRecoverLow => GetU16<Frequency>(50, Frequency.Centi);

        /// <summary>
        /// Time to Recover condition after meet Grid regular
        /// Modbus Address: 0x913B in Inverter memory table
        /// </summary>
        public TimeSpan GridRecoverTime => GetU16(52, TimeSpan.FromSeconds(1));

        public ushort Reserved0xB173 => GetU16(54);
        /// <summary>
        /// (1:3600) 
        /// </summary>
        public TimeSpan PowerRateLimitGenerate => GetU16(56, TimeSpan.FromSeconds(1));

        /// <summary>
        /// Power change rate for system grid Reconnected
        /// </summary>
        public TimeSpan PowerRateLimitReconnect => GetU16(58, TimeSpan.FromSeconds(1));

        public TimeSpan PowerRateLimitReduction => GetU16(60, TimeSpan.FromSeconds(1));

        /// <summary>
        /// Grid anti-islanding(0:1) 
        /// Modbus Address: 0x913E in Inverter memory table
        /// </summary>
        public bool GridProtect => GetBool(GetU16(62));

        /// <summary>
        /// A power slope function (0:1) 
        /// Modbus Address: 0x913F in Inverter memory table
        /// </summary>
        public bool PowerSlopeEnable => GetBool(GetU16(64));

        /// <summary>
        /// 0:disable; 1:enable 
        /// Modbus Address: 0x9140 in Inverter memory table
        /// </summary>
        public bool CosPhiEnableCurve => GetBool(GetU16(66), 1, 0, false);

        /// <summary>
        /// 
        ///  Modbus Address: 0x9141 in Inverter memory table
        /// </summary>
        public decimal CosPhiPointAPowerPercent => GetU16(68)*0.001m;

        /// <summary>
        /// 
        /// Modbus Address: 0x9142 in Inverter memory table
        /// </summary>
        public decimal CosPhiPointAPowerFactor => GetU16(70)*0.01m;

        /// <summary>
        /// 
        ///  Modbus Address: 0x9143 in Inverter memory table
        /// </summary>
        public decimal CosPhiPointBPowerPercent => GetU16(72)*0.001m;

        /// <summary>
        /// 
        ///Modbus Address: 0x9144 in Inverter memory table
        /// </summary>
        public decimal CosPhiPointBPowerFactor => GetU16(74)*0.01m;

        /// <summary>
        /// 
        ///  Modbus Address: 0x9145 in Inverter memory table
        /// </summary>
        public decimal CosPhiPointCPowerPercent => GetU16(76)*0.001m;

        /// <summary>
        ///  
        /// Modbus Address: 0x9146 in Inverter memory table
        /// </summary>
        public decimal CosPhiPointCPowerFactor => GetU16(78)*0.01m;

        /// <summary>
        /// 
        /// Modbus Address: 0x9147 in Inverter memory table
        /// </summary>
        public Volt CosPhiLockinVoltage => GetU16<Volt>(80, Volt.Deci);

        /// <summary>
        /// 
        /// Modbus Address: 0x9148 in Inverter memory table
        /// </summary>
        public Volt CosPhiLockoutVoltage => GetU16<Volt>(82, Volt.Deci);
       //int16_t value, use for AU NSW14

             /// <summary>
        /// 
        /// Modbus Address: 0x9149 in Inverter memory table
        /// </summary>
        public decimal CosPhiLockoutPowerPercent => GetS16(84)*0.001m;

        /// <summary>
        /// 0:disable 1:enable 
        /// Modbus Address: 0x914A in Inverter memory table
        /// </summary>
        public bool PowerAndFrequencyCurveEnabled => GetBool(GetU16(86));

        /// <summary>
        /// FFrozenDCHzOfPm 
        /// Modbus Address: 0x914B in Inverter memory table
        /// </summary>
        public Frequency FfrozenDCHFrequencyOfPm => GetU16<Frequency>(88, Frequency.Centi);

        /// <summary>
        /// FFrozenCHzOfPm 
        /// Modbus Address: 0x914C in Inverter memory table
        /// </summary>
        public Frequency FfrozenCHFrequencyOfPm => GetU16<Frequency>(90, Frequency.Centi);
    
        /// <summary>
        /// FstopDCHz 
        /// Modbus Address: 0x914D in Inverter memory table
        /// </summary>
        public Frequency FstopDCH => GetU16<Frequency>(92, Frequency.Centi);
    
        /// <summary>
        /// FstopCHz 
        /// Modbus Address: 0x914E in Inverter memory table
        /// </summary>
        public Frequency FstopCH => GetU16<Frequency>(94, Frequency.Centi);
        /// <summary>
        /// RecoveryWatingTime 
        /// Modbus Address: 0x914F in Inverter memory table
        /// </summary>
        public TimeSpan RecoveryWaitingTime => GetU16(96, TimeSpan.FromSeconds(1));

        /// <summary>
        /// RecoveryFrequency1 
        /// Modbus Address: 0x9150 in Inverter memory table
        /// </summary>
        public Frequency RecoveryFrequency1 => GetU16<Frequency>(98, Frequency.Centi);

        /// <summary>
        /// RecoveryFrequency2 
        /// Modbus Address: 0x9151 in Inverter memory table
        /// </summary>
        public Frequency RecoveryFrequency2 => GetU16<Frequency>(100, Frequency.Centi);

        /// <summary>
        /// RecoveryHoldTime 
        /// Modbus Address: 0x9152 in Inverter memory table
        /// </summary>
        public TimeSpan RecoveryHoldTime => GetU16(102, TimeSpan.FromSeconds(1));

        /// <summary>
        /// FP US RULE21 type settings
        /// Modbus Address: 0x9153 in Inverter memory table
        /// </summary>
        public FPSetting FPSetting => (FPSetting) GetU16(104);

        /// <summary>
        /// 
        /// Modbus Address: 0x9154 in Inverter memory table
        /// </summary>
        public decimal OverFrequencySlopePercHz => GetS16(106)*0.001m;

        /// <summary>
        /// 
        /// Modbus Address: 0x9155 in Inverter memory table
        /// </summary>
        public decimal UnderFrequencySlopePercHz => GetS16(108)*0.001m;

        /// <summary>
        /// US RULE21 start power percent 
        /// Modbus Address: 0x9156 in Inverter memory table
        /// </summary>
        public decimal FPrecoverPowerPerc => GetS16(110)*0.001m;

                /// <summary>
        ///  
        /// Modbus Address: 0x9157 in Inverter memory table
        /// </summary>
        public bool QUCurveEnable => GetBool(GetU16(112),1,0,false);

        public decimal QULockInPowerPerc => GetU16(114)*0.001m;

        public decimal QULockOutPowerPerc => GetU16(116)*0.001m;

        public Volt QUV1Voltage => GetU16<Volt>(118, Volt.Deci);

        public decimal QUV1ValueVarPercentageRatedVA => GetS16(120)*0.001m;

        public Volt QUV2Voltage => GetU16<Volt>(122, Volt.Deci);

        public decimal QUV2ValuevarPercentageRatedVA => GetS16(124)*0.001m;

        public Volt QUV3Voltage => GetU16<Volt>(126, Volt.Deci);

        public decimal QUV3ValuevarPercentageRatedVA => GetS16(128)*0.001m;

        public Volt QUV4Voltage => GetU16<Volt>(130, Volt.Deci);

        public decimal QUV4ValuevarPercentageRatedVA => GetS16(132)*0.001m;

        public short QUKValue => GetS16(134);

        public ushort QUTimeConstant => GetU16(136);

        public ushort Miscellaneous => GetU16(138);

        /// <summary>
        /// Modbus Address: 0x9167 in Inverter memory table
        /// </summary>
        public ushort RatedVoltageKorea => GetU16(140);

        /// <summary>
        /// Modbus Address: 0x9168 in Inverter memory table
        /// </summary>
        public ushort ResponseTimeKorea => GetU16(142);
    
     
        /// <summary>
        /// Modbus Address: 0x9169 in Inverter memory table
        /// </summary>
        public bool PUcurveEnabled => GetBool(GetU16(144));

        /// <summary>
        /// Power change rate(0:3600) 
        /// Modbus Address: 0x916a in Inverter memory table
        /// </summary>
        public TimeSpan Powerchangerate => GetU16(146, TimeSpan.FromSeconds(1));

        /// <summary>
        /// 
        /// Modbus Address: 0x916b in Inverter memory table
        /// </summary>
        public Volt PUV1Voltage => GetU16<Volt>(148, Volt.Deci);

        /// <summary>
        /// 
        /// Modbus Address: 0x916c in Inverter memory table
        /// </summary>
        public decimal PUV1ValuePDividedByPn => GetS16(150)*0.001m;

        /// <summary>
        /// 
        /// Modbus Address: 0x916D in Inverter memory table
        /// </summary>
        public Volt PUV2Voltage => GetU16<Volt>(152, Volt.Deci);

        /// <summary>
        /// 
        /// Modbus Address: 0x916E in Inverter memory table
        /// </summary>
        public decimal PUV2ValuePDividedByPn => GetS16(154)*0.001m;

        /// <summary>
        /// 
        /// Modbus Address: 0x916F in Inverter memory table
        /// </summary>
        public Volt PUV3Voltage => GetU16<Volt>(156, Volt.Deci);

        /// <summary>
        /// 
        /// Modbus Address: 0x9170 in Inverter memory table
        /// </summary>
        public decimal PUV3ValuePDividedByPn => GetS16(158)*0.001m;

        /// <summary>
        /// 
        /// Modbus Address: 0x9171 in Inverter memory table
        /// </summary>
        public Volt PUV4Voltage => GetU16<Volt>(160, Volt.Deci);

        /// <summary>
        /// 
        /// Modbus Address: 0x9172 in Inverter memory table
        /// </summary>
        public decimal PUV4ValuePDividedByPn => GetS16(162)*0.001m;

        /// <summary>
        /// Remote Fixed Power Factor
        /// Modbus Address: 0x9158 in Inverter memory table
        /// </summary>
        public decimal FixedPowerFactor => GetU16(164).ConvertToPowerFactor();

        /// <summary>
        /// Remote Fixed Reactive Power
        /// Modbus Address: 0x9159 in Inverter memory table
        /// </summary>
        public VoltAmpsReactive FixedReactivePower => GetS16<VoltAmpsReactive>(166, VoltAmpsReactive.Unit);

        /// <summary>
        /// Remote Fixed Active Power
        /// Modbus Address: 0x915A in Inverter memory table
        /// </summary>
        public decimal FixedActivePower => GetU16(168)*0.001m;

        /// <summary>
        /// 
        /// Modbus Address: 0x915b in Inverter memory table
        /// </summary>
        public Volt GridLimitByVolStartVol => GetU16<Volt>(170, Volt.Deci);

        /// <summary>
        /// 
        /// Modbus Address: 0x915c in Inverter memory table
        /// </summary>
        public decimal GridLimitByVolStartPer => GetU16(172)*0.01m;

        /// <summary>
        /// 
        /// Modbus Address: 0x915d in Inverter memory table
        /// </summary>
        public ushort GridLimitByVolSlope => GetU16(174);
        
        /// <summary>
        /// 
        /// Modbus Address: 0x91E2 in Inverter memory table
        /// </summary>
        public bool AutotestEnable => GetBool(GetU16(176), 1, 0, false); 

        public ushort AutoTeststep => GetU16(178);

        /// <summary>
        /// RO ROCOF  
        /// Modbus Address: 0x91E3 in Inverter memory table
        /// </summary>
        public ushort UwItalyFreqMode => GetU16(180);

        /// <summary>
        /// All Power Curve Disable F1D1[0] F1D0[1]  
        /// Modbus Address: 0x91E5 in Inverter memory table
        /// </summary>
        public bool AllPowerCurveDisable => GetBool(GetU16(182), 1, 0, false); 
       

        /// <summary>
        /// Specified L1 phase fixed active power
        /// Modbus Address: 0x91e6 in Inverter memory table
        /// </summary>
        public decimal L1phasefixedactivePower => GetU16(184) * 0.001m;

        /// <summary>
        /// Specified L2 phase fixed active power
        /// Modbus Address: 0x91e7 in Inverter memory table
        /// </summary>
        public decimal L2phasefixedactivePower => GetU16(186) * 0.001m;

        /// <summary>
        /// Specified L3 phase fixed active power
        /// Modbus Address: 0x91e8 in Inverter memory table
        /// </summary>
        public decimal L3phasefixedactivePower => GetU16(188) * 0.001m;

           /// <summary>
        /// Grid Voltage High
        /// </summary>
        public Volt GridVoltHighS3 => GetU16<Volt>(190, Volt.Deci);

        /// <summary>
        /// Grid Voltage High Time
        /// </summary>
        public TimeSpan GridVoltHighS3Time => GetU16(192, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// Grid Voltage Low
        /// </summary>
        public Volt GridVoltLowS3 => GetU16<Volt>(194, Volt.Deci);

        /// <summary>
        /// Grid Voltage Low Time
        /// </summary>
        public TimeSpan GridVoltLowS3Time => GetU16(196, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// ZVRT Config
        /// Modbus Address: 0xB0A6 in Inverter memory table
        /// </summary>
        public Quanotia.Contracts.Telemetry.VRTMode ZvrtConfig => (Quanotia.Contracts.Telemetry.VRTMode) GetU16(198);

        /// <summary>
        /// LVRT Start Volt
        /// Modbus Address: 0xB0A7 in Inverter memory table
        /// </summary>
        public Volt LvrtStartVolt => GetU16<Volt>(200, Volt.Deci);

        /// <summary>
        /// LVRT End Volt
        /// Modbus Address: 0xB0A8 in Inverter memory table
        /// </summary>
        public Volt LvrtEndVolt => GetU16<Volt>(202, Volt.Deci);


        /// <summary>
        /// LVRT Start Trip Time
        /// Modbus Address: 0xB0A9 in Inverter memory table
        /// </summary>
        public TimeSpan LvrtStartTripTime => GetU16(204, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// LVRT End Trip Time
        /// Modbus Address: 0xB0AA in Inverter memory table
        /// </summary>
        public TimeSpan LvrtEndTripTime => GetU16(206, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// LVRT Trip Limit Volt
        /// Modbus Address: 0xB0AB in Inverter memory table
        /// </summary>
        public Volt LvrtTripLimitVolt => GetU16<Volt>(208, Volt.Deci);

        /// <summary>
        /// HVRT Start Volt
        /// Modbus Address: 0xB0AC in Inverter memory table
        /// </summary>
        public Volt HvrtStartVolt => GetU16<Volt>(210, Volt.Deci);

        /// <summary>
        /// HVRT End Volt
        /// Modbus Address: 0xB0AD in Inverter memory table
        /// </summary>
        public Volt HvrtEndVolt => GetU16<Volt>(212, Volt.Deci);


        /// <summary>
        /// HVRT Start Trip Time
        /// Modbus Address: 0xB0AE in Inverter memory table
        /// </summary>
        public TimeSpan HvrtStartTripTime => GetU16(214, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// HVRT End Trip Time
        /// Modbus Address: 0xB0AF in Inverter memory table
        /// </summary>
        public TimeSpan HvrtEndTripTime => GetU16(216, TimeSpan.FromSeconds(0.02));

        /// <summary>
        /// HVRT Trip Limit Volt
        /// Modbus Address: 0xB0B0 in Inverter memory table
        /// </summary>
        public Volt HvrtTripLimitVolt => GetU16<Volt>(218, Volt.Deci);

        public ushort PFTimeConstant => GetU16(220);

        public ushort PowerFreqTimeConstant => GetU16(222);

        public ushort PUTimeConstant => GetU16(224);
    }
}
