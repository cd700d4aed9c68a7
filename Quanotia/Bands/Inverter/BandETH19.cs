using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

#pragma warning disable 1591

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    ///     <para>IECBand Settings	Band Size: 154</para>
    ///     <para>
    ///         This is a generated class based on its Band specification in a JSON csv findable as
    ///         InverterV19As4791.IECBandEh
    ///     </para>
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETH19 : DataBackedBand, IBandETH, IBand
    {
        public BandETH19() : base(BandForge.GetMetadataFor<BandETH19>())
        {
        }

        public BandETH19(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETH19>())
        {
        }

        public BandETH19(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETH19>())
        {
        }

        public UInt16 AppModeIndex => GetU16(0);

        public MeterConnectStatus MeterCheckValueL1 => (MeterConnectStatus)GetMaskedU16(2, 0x3, 0);
        public MeterConnectStatus MeterCheckValueL2 => (MeterConnectStatus)GetMaskedU16(2, 0x30, 4);
        public MeterConnectStatus MeterCheckValueL3 => (MeterConnectStatus)GetMaskedU16(2, 0x300, 8);

        /// <summary>
        /// Meter connect check- 0-disable 1-enable
        /// </summary>
        public bool MeterConnectCheckFlag => GetBool(GetU16(4), 1, 0);
        /// <summary>
        /// Simulated meter power for meter disconnect test
        /// </summary>
        public Watt SimulateMeterPower => GetU16<Watt>(6, Watt.Unit);
        /// <summary>
        /// Breeze function- 0-disable 1-enable
        /// </summary>
        public bool BreezeOnOff => GetBool(GetU16(8), 1, 0);
        /// <summary>
        /// LOG data function-0-disable 1-enable
        /// </summary>
        public bool LogDataEnable => GetBool(GetU16(10), 1, 0);
        /// <summary>
        /// Sent data interval/s
        /// </summary>
        public TimeSpan DataSendInterval => GetU16(12, TimeSpan.FromSeconds(1));

        public UInt16 DREDcmd => GetU16(14);
        public bool Ledtestflag => GetBool(GetU16(16), 1, 0);
        public UInt16 WiFiOrLANSwitch => GetU16(18);
        public bool DredOffGridCheck => GetBool(GetU16(20), 1, 0, true);
        public TimeSpan CommsTimeout => GetU16(24, TimeSpan.FromSeconds(1));

        public LEDState WiFiLEDState => (LEDState)GetU16(26);
        public LEDState ComLEDState => (LEDState)GetU16(28);

        public bool MeterCT1ReverseEnable => GetBool(GetU16(30), 1, 0, true);
        public UInt16 ErrorLogReadPage => GetU16(32);
        public UInt16 ModbusTCPWithoutInternet => GetU16(34);
        public LEDState BackupLED => (LEDState)GetU16(36);
        public LEDState GridLED => (LEDState)GetU16(38);
        public LEDState SOCLED1 => (LEDState)GetU16(40);
        public LEDState SOCLED2 => (LEDState)GetU16(42);
        public LEDState SOCLED3 => (LEDState)GetU16(44);
        public LEDState SOCLED4 => (LEDState)GetU16(46);
        public LEDState BatteryLED => (LEDState)GetU16(48);
        public LEDState SystemLED => (LEDState)GetU16(50);
        public LEDState FaultLED => (LEDState)GetU16(52);
        public LEDState EnergyLED => (LEDState)GetU16(54);
        public LEDState LEDExternalControl => (LEDState)GetU16(56);

        public bool CtOnLoadFlag => GetBool(GetU16(66), 1, 0, true);
        /// <summary>
        /// CtOnLoadFlag = 0, other inverter active power
        /// </summary>
        public Int16 OtherInvActivePower => GetS16(68);
        /// <summary>
        /// CtOnLoadFlag = 0, other inverter reactive power
        /// </summary>
        public Int16 OtherInvReactivePower => GetS16(70);

        public bool DredAusCheckEnable => GetBool(GetU16(72), 1, 0, true);
        public bool Dred0toStopMode => GetBool(GetU16(74), 1, 0, true);
        public bool StopModeSaveEnable => GetBool(GetU16(76), 1, 0, true);
        public bool PVextendEnable => GetBool(GetU16(78), 1, 0, true);
    }
}
