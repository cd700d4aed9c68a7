using System;
using System.CodeDom.Compiler;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;
using StringProcessors = Quanotia.Bands.StringProcessors;

namespace Quanotia.Bands.Inverter {
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESF : DataBackedBand {
        public BandESF() : base(BandForge.GetMetadataFor<BandESF>(), false) {
        }
        public BandESF(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESF>()) {
        }
        public BandESF(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESF>()) {
        }

        public Volt Vac1 => this.GetU16<Volt>(0, Volt.Deci);
        public Frequency Fac1 => this.GetU16<Frequency>(2, Frequency.Centi);
        public Watt PacL => this.GetS16<Watt>(4, Watt.Unit);
        public ReadWorkMode ReadWorkMode => (ReadWorkMode)GetU16(6);
        public InverterErrorMode InverterErrorMode => (InverterErrorMode)GetU32(8);
        public Volt Line1AvgFaultValue => this.GetU16<Volt>(12, Volt.Deci);
        public TimeSpan Line1AvgFaultTime => GetU16(14, TimeSpan.FromSeconds(1.0));
        public Volt Line1VHighfaultValue => this.GetU16<Volt>(16, Volt.Deci);
        public TimeSpan Line1VHighfaultTime => GetU16(18, TimeSpan.FromMilliseconds(1.0));
        public Volt Line1VLowfaultValue => this.GetU16<Volt>(20, Volt.Deci);
        public TimeSpan Line1VLowfaultTime => GetU16(22, TimeSpan.FromMilliseconds(1.0));
        public Frequency Line1FHighfaultValueCom => this.GetU16<Frequency>(24, Frequency.Centi);
        public TimeSpan Line1FhighfaultTimeCom => GetU16(26, TimeSpan.FromMilliseconds(1.0));
        public Frequency Line1FlowfaultValueCom => this.GetU16<Frequency>(28, Frequency.Centi);
        public TimeSpan Line1FlowfaultTimeCom => GetU16(30, TimeSpan.FromMilliseconds(1.0));
        public Frequency Line1FHighfaultValue => this.GetU16<Frequency>(32, Frequency.Centi);
        public TimeSpan Line1FHighfaultTime => GetU16(34, TimeSpan.FromMilliseconds(1.0));
        public Frequency Line1FLowfaultValue => this.GetU16<Frequency>(36, Frequency.Centi);
        public TimeSpan Line1FLowfaultTime => GetU16(38, TimeSpan.FromMilliseconds(1.0));
        public Volt SimVoltage => this.GetU16<Volt>(40, Volt.Deci);
        public Frequency SimFrequency => this.GetU16<Frequency>(42, Frequency.Centi);
        public TestResult TestResult => (TestResult)GetU16(44);
        public ushort SelfTestStep => GetU16(46);
        public bool StartTest => this.GetBool<int>(GetU16(48), 1, 0, false);
    }
}
