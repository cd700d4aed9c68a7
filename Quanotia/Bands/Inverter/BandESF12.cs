using System;
using System.CodeDom.Compiler;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

// ReSharper disable All

namespace Quanotia.Bands.Inverter
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESF12
        : DataBackedBand
    {
        public BandESF12() : base(BandForge.GetMetadataFor<BandESF12>(), false)
        {
        }

        public BandESF12(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESF12>())
        {
        }

        public BandESF12(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESF12>())
        {
        }

        public Volt Vac1 => GetU16<Volt>(0, Volt.Deci);
        public Frequency Fac1 => GetU16<Frequency>(2, Frequency.Centi);
        public Watt PacL => GetS16<Watt>(4, Watt.Unit);
        public ReadWorkMode ReadWorkMode => (ReadWorkMode)(short)GetU16(6);
        public InverterErrorMode InverterErrorMode => (InverterErrorMode)GetU32(8);
        public Volt Line1AvgFaultValue => GetU16<Volt>(12, Volt.Deci);
        public TimeSpan Line1AvgFaultTime => GetU16(14, TimeSpan.FromSeconds(1));
        public Volt Line1VHighfaultValue => GetU16<Volt>(16, Volt.Deci);
        public TimeSpan Line1VHighfaultTime => GetU16(18, TimeSpan.FromMilliseconds(1));
        public Volt Line1VLowfaultValue => GetU16<Volt>(20, Volt.Deci);
        public TimeSpan Line1VLowfaultTime => GetU16(22, TimeSpan.FromMilliseconds(1));
        public Frequency Line1FHighfaultValueCom => GetU16<Frequency>(24, Frequency.Centi);
        public TimeSpan Line1FhighfaultTimeCom => GetU16(26, TimeSpan.FromMilliseconds(1));
        public Frequency Line1FlowfaultValueCom => GetU16<Frequency>(28, Frequency.Centi);
        public TimeSpan Line1FlowfaultTimeCom => GetU16(30, TimeSpan.FromMilliseconds(1));
        public Frequency Line1FHighfaultValue => GetU16<Frequency>(32, Frequency.Centi);
        public TimeSpan Line1FHighfaultTime => GetU16(34, TimeSpan.FromMilliseconds(1));
        public Frequency Line1FLowfaultValue => GetU16<Frequency>(36, Frequency.Centi);
        public TimeSpan Line1FLowfaultTime => GetU16(38, TimeSpan.FromMilliseconds(1));
        public Volt SimVoltage => GetU16<Volt>(40, Volt.Deci);
        public Frequency SimFrequency => GetU16<Frequency>(42, Frequency.Centi);
        public TestResult TestResult => (TestResult)GetU16(44);
        public ushort SelfTestStep => GetU16(46);
        public bool StartTest => this.GetBool<int>(GetU16(48), 1, 0, false);
        public ushort SetRemotesafety => GetU16(50);
        public Volt Line1VlowfaultValueS2 => GetU16<Volt>(52, Volt.Deci);
        public TimeSpan Line1VlowfaultTimeS2 => GetU16(54, TimeSpan.FromMilliseconds(1));
    }
}
