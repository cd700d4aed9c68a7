namespace Quanotia.Bands.Inverter
{
    /*
     *	Modbus addresses: 0xF000 - 0xF01F
        Read only
     */
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGMeterEnergy3P : DataBackedBand
    {
        public BandSGMeterEnergy3P()
            : base(BandForge.GetMetadataFor<BandSGMeterEnergy3P>(), false)
        {
        }

        public BandSGMeterEnergy3P(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGMeterEnergy3P>())
        {
        }

        public BandSGMeterEnergy3P(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGMeterEnergy3P>())
        {
        }

        public Quanotia.Units.WattHour ActiveEnergySellL1 => this.GetU32<Quanotia.Units.WattHour>(0, Quanotia.Units.WattHour.Hecto);
        public Quanotia.Units.WattHour ActiveEnergyBuyL1 => this.GetU32<Quanotia.Units.WattHour>(4, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergySellL2 => this.GetU32<Quanotia.Units.WattHour>(8, Quanotia.Units.WattHour.Hecto);
        public Quanotia.Units.WattHour ActiveEnergyBuyL2 => this.GetU32<Quanotia.Units.WattHour>(12, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergySellL3 => this.GetU32<Quanotia.Units.WattHour>(16, Quanotia.Units.WattHour.Hecto);
        public Quanotia.Units.WattHour ActiveEnergyBuyL3 => this.GetU32<Quanotia.Units.WattHour>(20, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergySellTotal => this.GetU32<Quanotia.Units.WattHour>(24, Quanotia.Units.WattHour.Hecto);
        public Quanotia.Units.WattHour ActiveEnergyBuyTotal => this.GetU32<Quanotia.Units.WattHour>(28, Quanotia.Units.WattHour.Hecto);
    }
}
