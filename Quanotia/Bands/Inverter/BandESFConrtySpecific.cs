namespace Quanotia.Bands.Inverter {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESFConrtySpecific : DataBackedBand {
        public BandESFConrtySpecific() : base(BandForge.GetMetadataFor<BandESFConrtySpecific>(), false) {}
        public BandESFConrtySpecific(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESFConrtySpecific>()) {}
        public BandESFConrtySpecific(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESFConrtySpecific>()) {}

        public Quanotia.Units.Volt Vac1 { get { var value = GetU16<Quanotia.Units.Volt>(0, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Frequency Fac1 { get { var value = GetU16<Quanotia.Units.Frequency>(2, Quanotia.Units.Frequency.Centi); return value;  } }
        public Quanotia.Units.Watt PacL { get { var value = GetS16<Quanotia.Units.Watt>(4, Quanotia.Units.Watt.Unit); return value;  } }
        public Quanotia.Contracts.Telemetry.InverterWorkMode ReadWorkMode { get { var value = (Quanotia.Contracts.Telemetry.InverterWorkMode)(byte)GetU16(6); return value;  } }
        public Quanotia.Contracts.Telemetry.InverterErrorMode InverterErrorMode { get { var value = (Quanotia.Contracts.Telemetry.InverterErrorMode)GetU32(8); return value;  } }
        public Quanotia.Units.Volt Line1AvgFaultValue { get { var value = GetU16<Quanotia.Units.Volt>(12, Quanotia.Units.Volt.Deci); return value;  } }
        public System.TimeSpan Line1AvgFaultTime { get { var value = GetU16(14, System.TimeSpan.FromSeconds(1.000000d)); return value;  } }
        public Quanotia.Units.Volt Line1VHighfaultValue { get { var value = GetU16<Quanotia.Units.Volt>(16, Quanotia.Units.Volt.Deci); return value;  } }
        public System.TimeSpan Line1VHighfaultTime { get { var value = GetU16(18, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public Quanotia.Units.Volt Line1VLowfaultValue { get { var value = GetU16<Quanotia.Units.Volt>(20, Quanotia.Units.Volt.Deci); return value;  } }
        public System.TimeSpan Line1VLowfaultTime { get { var value = GetU16(22, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public Quanotia.Units.Frequency Line1FHighfaultValueCom { get { var value = GetU16<Quanotia.Units.Frequency>(24, Quanotia.Units.Frequency.Centi); return value;  } }
        public System.TimeSpan Line1FhighfaultTimeCom { get { var value = GetU16(26, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public Quanotia.Units.Frequency Line1FlowfaultValueCom { get { var value = GetU16<Quanotia.Units.Frequency>(28, Quanotia.Units.Frequency.Centi); return value;  } }
        public System.TimeSpan Line1FlowfaultTimeCom { get { var value = GetU16(30, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public Quanotia.Units.Frequency Line1FHighfaultValue { get { var value = GetU16<Quanotia.Units.Frequency>(32, Quanotia.Units.Frequency.Centi); return value;  } }
        public System.TimeSpan Line1FHighfaultTime { get { var value = GetU16(34, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public Quanotia.Units.Frequency Line1FLowfaultValue { get { var value = GetU16<Quanotia.Units.Frequency>(36, Quanotia.Units.Frequency.Centi); return value;  } }
        public System.TimeSpan Line1FLowfaultTime { get { var value = GetU16(38, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public Quanotia.Units.Volt SimVoltage { get { var value = GetU16<Quanotia.Units.Volt>(40, Quanotia.Units.Volt.Deci); return value;  } }
        public Quanotia.Units.Frequency SimFrequency { get { var value = GetU16<Quanotia.Units.Frequency>(42, Quanotia.Units.Frequency.Centi); return value;  } }
        public bool TestResult { get { var value = GetBool<int>(GetU16(44), 1, 0, false); return value;  } }
        public bool StartTest { get { var value = GetBool<int>(GetU16(48), 1, 0, false); return value;  } }
        public Quanotia.Units.Volt Line1VlowfaultValueS2 { get { var value = GetU16<Quanotia.Units.Volt>(52, Quanotia.Units.Volt.Deci); return value;  } }
        public System.TimeSpan Line1VlowfaultTimeS2 { get { var value = GetU16(54, System.TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
    }
}
