namespace Quanotia.Bands.Inverter {
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESNMeterSettings : DataBackedBand {
        public BandESNMeterSettings() : base(BandForge.GetMetadataFor<BandESNMeterSettings>(), false) {}
        public BandESNMeterSettings(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESNMeterSettings>()) {}
        public BandESNMeterSettings(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESNMeterSettings>()) {}

        public bool MeterCT1ReverseEnable { get { var value = GetBool<int>(GetU16(0), 1, 0, true); return value;  } }
        public ushort ErrorLogReadPage { get { var value = GetU16(2); return value;  } }
        public ushort ModbusTCPWithoutInternet { get { var value = GetU16(4); return value;  } }
        public Quanotia.Contracts.Telemetry.LEDState BackupLED { get { var value = (Quanotia.Contracts.Telemetry.LEDState)GetU16(6); return value;  } }
        public Quanotia.Contracts.Telemetry.LEDState GridLED { get { var value = (Quanotia.Contracts.Telemetry.LEDState)GetU16(8); return value;  } }
        public bool DredAusCheckEnable { get { var value = GetBool<int>(GetU16(42), 1, 0, true); return value;  } }
    }
}
