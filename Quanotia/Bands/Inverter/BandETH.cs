namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler; // For generated code
    using System;
    using Quanotia.Units;
    using Quanotia.Contracts.Telemetry;

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETH : DataBackedBand, IBandETH, IBand
    {
        public BandETH()
            : base(BandForge.GetMetadataFor<BandETH>(), false)
        {
        }

        public BandETH(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandETH>())
        {
        }

        public BandETH(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandETH>())
        {
        }

        // Accessor properties go here
        public ushort AppModeIndex => GetU16(0);

        public MeterConnectStatus MeterCheckValueL1 => (MeterConnectStatus)GetMaskedU16(2, 3, 0);

        public MeterConnectStatus MeterCheckValueL2 => (MeterConnectStatus)GetMaskedU16(2, 48, 4);

        public MeterConnectStatus MeterCheckValueL3 => (MeterConnectStatus)GetMaskedU16(2, 768, 8);

        public bool MeterConnectCheckFlag => this.GetBool(GetU16(4), 1, 0);

        public Watt SimulateMeterPower => this.GetU16<Watt>(6, Watt.Unit);

        public bool BreezeOnOff => this.GetBool(GetU16(8), 1, 0);

        public bool LogDataEnable => this.GetBool(GetU16(10), 1, 0);

        public TimeSpan DataSendInterval => GetU16(12, TimeSpan.FromSeconds(1d));

        public ushort DREDcmd => GetU16(14);

        public bool Ledtestflag => this.GetBool(GetU16(16), 1, 0);

        public ushort WiFiOrLANSwitch => GetU16(18);

        public bool DredOffGridCheck => this.GetBool(GetU16(20), 1, 0, defaultValue: true);

        public TimeSpan CommsTimeout => GetU16(24, TimeSpan.FromSeconds(1d));

        public LEDState WiFiLEDState => (LEDState) GetU16(26);

        public LEDState ComLEDState => (LEDState)GetU16(28);
    }
}
