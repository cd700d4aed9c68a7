using System.Linq;
using Quanotia;

namespace Quanotia.Bands.Inverter
{
    // This is not to be edited, it is a generated file from Quanotia.Tools.BandGenerator
    // must be cautious that changing an existing band will have a high risk of breaking logs

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandTGTMeterEnergy : Quanotia.Bands.DataBackedBand
    {
        public BandTGTMeterEnergy() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterEnergy>(), false)
        {
        }

        public BandTGTMeterEnergy(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterEnergy>())
        {
        }

        public BandTGTMeterEnergy(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterEnergy>())
        {
        }

        
        public Quanotia.Units.WattHour ActiveEnergySellL1Tp => GetU32<Quanotia.Units.WattHour>(0, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergyBuyL1Tp => GetU32<Quanotia.Units.WattHour>(4, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergySellL2Tp => GetU32<Quanotia.Units.WattHour>(8, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergyBuyL2Tp => GetU32<Quanotia.Units.WattHour>(12, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergySellL3Tp => GetU32<Quanotia.Units.WattHour>(16, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergyBuyL3Tp => GetU32<Quanotia.Units.WattHour>(20, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergySellTotalTp => GetU32<Quanotia.Units.WattHour>(24, Quanotia.Units.WattHour.Hecto);

        public Quanotia.Units.WattHour ActiveEnergyBuyTotalTp => GetU32<Quanotia.Units.WattHour>(28, Quanotia.Units.WattHour.Hecto);
    }
}
