namespace Quanotia.Bands.Inverter {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandInverterAnalytics : DataBackedBand {
        public BandInverterAnalytics() : base(BandForge.GetMetadataFor<BandInverterAnalytics>(), false) {}
        public BandInverterAnalytics(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandInverterAnalytics>()) {}
        public BandInverterAnalytics(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandInverterAnalytics>()) {}

        public Quanotia.Units.Frequency MaxGridFreqwithin1Min { get { var value = GetU16<Quanotia.Units.Frequency>(0, Quanotia.Units.Frequency.Centi); return value;  } }
        public Quanotia.Units.Frequency MinGridFreqwithin1Min { get { var value = GetU16<Quanotia.Units.Frequency>(2, Quanotia.Units.Frequency.Centi); return value;  } }
        public Quanotia.Units.Volt MaxGridVoltagewithin1MinL1 { get { var value = GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Volt MinGridVoltagewithin1MinL1 { get { var value = GetU16<Quanotia.Units.Volt>(6, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Volt MaxGridVoltagewithin1MinL2 { get { var value = GetU16<Quanotia.Units.Volt>(8, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Volt MinGridVoltagewithin1MinL2 { get { var value = GetU16<Quanotia.Units.Volt>(10, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Volt MaxGridVoltagewithin1MinL3 { get { var value = GetU16<Quanotia.Units.Volt>(12, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Volt MinGridVoltagewithin1MinL3 { get { var value = GetU16<Quanotia.Units.Volt>(14, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Watt MaxBackupPowerWithin1MinL1 { get { var value = GetU32<Quanotia.Units.Watt>(16, Quanotia.Units.Watt.Unit); return value;  } }
        public Quanotia.Units.Watt MaxBackupPowerWithin1MinL2 { get { var value = GetU32<Quanotia.Units.Watt>(20, Quanotia.Units.Watt.Unit); return value;  } }
        public Quanotia.Units.Watt MaxBackupPowerWithin1MinL3 { get { var value = GetU32<Quanotia.Units.Watt>(24, Quanotia.Units.Watt.Unit); return value;  } }
        public Quanotia.Units.Watt MaxBackupPowerWithin1MinTotal { get { var value = GetU32<Quanotia.Units.Watt>(28, Quanotia.Units.Watt.Unit); return value;  } }
        public System.TimeSpan GridHvrtEventTimes { get { var value = GetU16(32, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public System.TimeSpan GridLvrtEventTimes { get { var value = GetU16(34, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public Quanotia.Contracts.Telemetry.CPLDWarningCode InvCpldWarningRecordForEms { get { var value = (Quanotia.Contracts.Telemetry.CPLDWarningCode)(ushort)GetU32(44); return value;  } }
    }
}
