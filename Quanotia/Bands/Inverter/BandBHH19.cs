using System;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    [GeneratedCode("Quanotia.Tools.BandGenerator","1.0.0.0")]
    public class BandBHH19 : DataBackedBand , IBandBHH
    {
        public BandBHH19() : base(BandForge.GetMetadataFor<BandBHH19>(), false)
        { }

        public BandBHH19(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHH19>()) { }

        public BandBHH19(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHH19>()) { }

        /// <summary>
        /// Start as ARM control, after powered up, maximum time 7S
        /// </summary>
        public ushort AppModeIndex => GetU16(0);
        
        public MeterConnectStatus MeterCheckValueL1 => (MeterConnectStatus)GetMaskedU16(2, 3, 0);
        
        public MeterConnectStatus MeterCheckValueL2 => (MeterConnectStatus)GetMaskedU16(2, 48, 4);
        
        public MeterConnectStatus MeterCheckValueL3 => (MeterConnectStatus)GetMaskedU16(2, 768, 8);
        
        public bool MeterConnectCheckFlag => GetBool<int>(GetU16(4), 1, 0, false);
        
        public Watt SimulateMeterPower => GetU16(6, Watt.Unit);
        
        public bool BreezeOnOff => GetBool<int>(GetU16(8), 1, 0, false);
        
        public bool LogDataEnable => GetBool<int>(GetU16(10), 1, 0, false);
        
        /// <summary>
        /// 0: 0.1s, 15: 0.1s, +1: +60S
        /// </summary>
        public TimeSpan DataSendInterval => GetU16(12, TimeSpan.FromSeconds(1)); /* 1s native */
        
        public ushort DREDcmd => GetU16(14);
        
        public bool Ledtestflag => GetBool<int>(GetU16(16), 1, 0, false);
        
        public ushort WiFiOrLANSwitch => GetU16(18);
        
        /// <summary>
        /// Enable/disable dred off grid check
        /// </summary>
        public bool DredOffGridCheck => GetBool<int>(GetU16(20), 1, 0, true);
        
        /// <summary>
        /// ETH, s
        /// </summary>
        public TimeSpan CommsTimeout => GetU16(24, TimeSpan.FromSeconds(1)); /* 1s native */
        
        /// <summary>
        /// Controlled by 19684 reg
        /// </summary>
        public LEDState WiFiLEDState => (LEDState)GetU16(26);
        
        /// <summary>
        /// Controlled by 19684 reg
        /// </summary>
        public LEDState ComLEDState => (LEDState)GetU16(28);
        
        public bool MeterCT1ReverseEnable => GetBool<int>(GetU16(30), 1, 0, true);
        
        /// <summary>
        /// read error lot data for specific page
        /// </summary>
        public ushort ErrorLogReadPage => GetU16(32);
        
        /// <summary>
        /// In the absence of Internet transmission 0 is TCP 1 is RS, TCP->RS->GPRS
        /// </summary>
        public ushort ModbusTCPWithoutInternet => GetU16(34);
        
        public LEDState BackupLED => (LEDState)GetU16(36); /* 0x07d1 / 2001 - 0x07d2; 0x07d2 / 2002 */
        
        public LEDState GridLED => (LEDState)GetU16(38); /* 0x07d3 / 2003 - 0x07d4; 0x07d4 / 2004 */
        
        public LEDState SOCLED1 => (LEDState)GetU16(40); /* 0x07d5 / 2005 - 0x07d6; 0x07d6 / 2006 */
        
        public LEDState SOCLED2 => (LEDState)GetU16(42); /* 0x07d7 / 2007 - 0x07d8; 0x07d8 / 2008 */
        
        public LEDState SOCLED3 => (LEDState)GetU16(44); /* 0x07d9 / 2009 - 0x07da; 0x07da / 2010 */
        
        public LEDState SOCLED4 => (LEDState)GetU16(46); /* 0x07db / 2011 - 0x07dc; 0x07dc / 2012 */
        
        public LEDState BatteryLED => (LEDState)GetU16(48); /* 0x07dd / 2013 - 0x07de; 0x07de / 2014 */
        
        public LEDState SystemLED => (LEDState)GetU16(50); /* 0x07df / 2015 - 0x07e0; 0x07e0 / 2016 */
        
        public LEDState FaultLED => (LEDState)GetU16(52); /* 0x07e1 / 2017 - 0x07e2; 0x07e2 / 2018 */
        
        public LEDState EnergyLED => (LEDState)GetU16(54); /* 0x07e3 / 2019 - 0x07e4; 0x07e4 / 2020 */
        
        public LEDState LEDExternalControl => (LEDState)GetU16(56); /* 0x07e5 / 2021 - 0x07e6; 0x07e6 / 2022 = 1 External control 0 Internal control, Refresh time 1s */
        
        public bool CtOnLoadFlag => GetBool<int>(GetU16(66), 1, 0, true);
        
        /// <summary>
        /// Read from Meter active power 3ph
        /// </summary>
        public short OtherInvActivePower => GetS16(68); /* total or grid connection point active power */
        
        /// <summary>
        /// Read from Meter reactive power 3ph
        /// </summary>
        public short OtherInvReactivePower => GetS16(70); /* total or grid connection point active power */
        
        public bool DredAusCheckEnable => GetBool<int>(GetU16(72), 1, 0, true);
        
        public bool Dred0toStopMode => GetBool<int>(GetU16(74), 1, 0, true);
        
        public bool StopModeSaveEnable => GetBool<int>(GetU16(76), 1, 0, true);
        
        public bool PVextendEnable => GetBool<int>(GetU16(78), 1, 0, true);
    }
}
