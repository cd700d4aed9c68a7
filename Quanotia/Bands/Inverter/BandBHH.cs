using Quanotia.Contracts.Telemetry;
using System;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Operation Setting
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHH : DataBackedBand, IBandBHH
    {
        public BandBHH()
            :base(BandForge.GetMetadataFor<BandBHH>(),false) { }

        public BandBHH(byte[] bytes)
            :base(bytes, BandForge.GetMetadataFor<BandBHH>()) { }

        public BandBHH(string encodedBytes)
            :base(encodedBytes,BandForge.GetMetadataFor<BandBHH>()) { }

        public ushort AppModeIndex => GetU16(0);

        public MeterConnectStatus MeterCheckValueL1 => (MeterConnectStatus)(GetMaskedU16(0x0002, 0x0003, 0));

        public MeterConnectStatus MeterCheckValueL2 => (MeterConnectStatus)(GetMaskedU16(0x0002, 0x0030, 4));

        public MeterConnectStatus MeterCheckValueL3 => (MeterConnectStatus)(GetMaskedU16(0x0002, 0x0300, 8));

        public bool MeterConnectCheckFlag => GetBool(GetU16(4), 1, 0);

        public Units.Watt SimulateMeterPower => GetU16<Units.Watt>(6, Units.Watt.Unit);

        public bool BreezeOnOff => GetBool(GetU16(8), 1, 0);

        public bool LogDataEnable => GetBool(GetU16(10), 1, 0);

        public TimeSpan DataSendInterval => GetU16(12, TimeSpan.FromSeconds(1));

        public ushort DREDcmd => GetU16(14);

        public bool Ledtestflag => GetBool(GetU16(16), 1, 0, false);

        public ushort WiFiOrLANSwitch => GetU16(18);

        public bool DredOffGridCheck => GetBool(GetU16(20), 1, 0, true);

        public TimeSpan CommsTimeout => GetU16(24, TimeSpan.FromSeconds(1));

        public Quanotia.Contracts.Telemetry.LEDState WiFiLEDState => (Quanotia.Contracts.Telemetry.LEDState)(GetU16(26));

        public Quanotia.Contracts.Telemetry.LEDState ComLEDState => (Quanotia.Contracts.Telemetry.LEDState)(GetU16(28));
    }
}
