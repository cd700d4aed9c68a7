namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGMeterData3P : DataBackedBand
    {
        public BandSGMeterData3P()
            : base(BandForge.GetMetadataFor<BandSGMeterData3P>(), false)
        {
        }

        public BandSGMeterData3P(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGMeterData3P>())
        {
        }

        public BandSGMeterData3P(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGMeterData3P>())
        {
        }

        public Quanotia.Units.Volt VoltageL1 => this.GetU16<Quanotia.Units.Volt>(0, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Ampere CurrentL1 => this.GetS32<Quanotia.Units.Ampere>(2, Quanotia.Units.Ampere.Centi);
        public decimal PowerFactorL1 => (decimal)GetS16(6) * 0.001m;
        public Quanotia.Units.Watt ActivePowerL1 => this.GetS32<Quanotia.Units.Watt>(8, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL1 => this.GetU32<Quanotia.Units.VoltAmps>(12, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL1 => this.GetS32<Quanotia.Units.VoltAmpsReactive>(16, Quanotia.Units.VoltAmpsReactive.Deci);
        public Quanotia.Units.Frequency FrequencyL1 => this.GetU16<Quanotia.Units.Frequency>(20, Quanotia.Units.Frequency.Centi);

        public Quanotia.Units.Volt VoltageL2 => this.GetU16<Quanotia.Units.Volt>(22, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Ampere CurrentL2 => this.GetS32<Quanotia.Units.Ampere>(24, Quanotia.Units.Ampere.Centi);
        public decimal PowerFactorL2 => (decimal)GetS16(28) * 0.001m;
        public Quanotia.Units.Watt ActivePowerL2 => this.GetS32<Quanotia.Units.Watt>(30, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL2 => this.GetU32<Quanotia.Units.VoltAmps>(34, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL2 => this.GetS32<Quanotia.Units.VoltAmpsReactive>(38, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.Volt VoltageL3 => this.GetU16<Quanotia.Units.Volt>(42, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Ampere CurrentL3 => this.GetS32<Quanotia.Units.Ampere>(44, Quanotia.Units.Ampere.Centi);
        public decimal PowerFactorL3 => (decimal)GetS16(48) * 0.001m;
        public Quanotia.Units.Watt ActivePowerL3 => this.GetS32<Quanotia.Units.Watt>(50, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL3 => this.GetU32<Quanotia.Units.VoltAmps>(54, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmpsReactive ReactivePowerL3 => this.GetS32<Quanotia.Units.VoltAmpsReactive>(58, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.Watt ActivePowerTotal => this.GetS32<Quanotia.Units.Watt>(62, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.VoltAmps ReactivePowerTotal => this.GetS32<Quanotia.Units.VoltAmps>(66, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmpsReactive ApparentPowerTotal => this.GetU32<Quanotia.Units.VoltAmpsReactive>(70, Quanotia.Units.VoltAmpsReactive.Deci);
        public decimal PowerFactorTotal => (decimal)GetS16(74) * 0.001m;
    }
}
