using System.CodeDom.Compiler;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;
using StringProcessors = Quanotia.Bands.StringProcessors;

namespace Quanotia.Bands.Inverter {
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESE : DataBackedBand {
        public BandESE() : base(BandForge.GetMetadataFor<BandESE>(), false) {
        }
        public BandESE(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESE>()) {
        }
        public BandESE(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESE>()) {
        }

        public ACRMeterType ACRMeterType => (ACRMeterType)GetU16(0);
        public bool MeterStatus2 => this.GetBool<int>(GetU16(2), 1, 0, true);
        public Volt PhaseAVoltage => this.GetU16<Volt>(4, Volt.Deci);
        public Volt PhaseBVoltage => this.GetU16<Volt>(6, Volt.Deci);
        public Volt PhaseCVoltage => this.GetU16<Volt>(8, Volt.Deci);
        public Ampere PhaseACurrent => this.GetU16<Ampere>(10, Ampere.Centi);
        public Ampere PhaseBCurrent => this.GetU16<Ampere>(12, Ampere.Centi);
        public Ampere PhaseCCurrent => this.GetU16<Ampere>(14, Ampere.Centi);
        public Watt PhaseAActivePower => this.GetS16<Watt>(16, Watt.Unit);
        public Watt PhaseBActivePower => this.GetS16<Watt>(18, Watt.Unit);
        public Watt PhaseCActivePower => this.GetS16<Watt>(20, Watt.Unit);
        public Watt TotalActivePower => this.GetS16<Watt>(22, Watt.Unit);
        public VoltAmpsReactive PhaseAReactivePower => this.GetS16<VoltAmpsReactive>(24, VoltAmpsReactive.Unit);
        public VoltAmpsReactive PhaseBReactivePower => this.GetS16<VoltAmpsReactive>(26, VoltAmpsReactive.Unit);
        public VoltAmpsReactive PhaseCReactivePower => this.GetS16<VoltAmpsReactive>(28, VoltAmpsReactive.Unit);
        public VoltAmpsReactive TotalReactivePower => this.GetS16<VoltAmpsReactive>(30, VoltAmpsReactive.Unit);
        public VoltAmps PhaseAApparentPower => this.GetS16<VoltAmps>(32, VoltAmps.Unit);
        public VoltAmps PhaseBApparentPower => this.GetS16<VoltAmps>(34, VoltAmps.Unit);
        public VoltAmps PhaseCApparentPower => this.GetS16<VoltAmps>(36, VoltAmps.Unit);
        public VoltAmps TotalApparentPower => this.GetS16<VoltAmps>(38, VoltAmps.Unit);
        public short PhaseAPowerFactor => GetS16(40);
        public short PhaseBPowerFactor => GetS16(42);
        public short PhaseCPowerFactor => GetS16(44);
        public short TotalPowerFactor => GetS16(46);
        public Frequency Frequency => this.GetU16<Frequency>(48, Frequency.Centi);
        public WattHour ETotalSell => this.GetFloat<WattHour>(50, WattHour.Unit);
        public WattHour ETotalBuy => this.GetFloat<WattHour>(54, WattHour.Unit);
    }
}
