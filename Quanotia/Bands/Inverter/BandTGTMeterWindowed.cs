using System;
using System.Linq;
using Quanotia;

namespace Quanotia.Bands.Inverter
{
    // This is not to be edited, it is a generated file from Quanotia.Tools.BandGenerator
    // must be cautious that changing an existing band will have a high risk of breaking logs

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandTGTMeterWindowed : Quanotia.Bands.DataBackedBand
    {
        public BandTGTMeterWindowed() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterWindowed>(), false)
        {
        }

        public BandTGTMeterWindowed(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterWindowed>())
        {
        }

        public BandTGTMeterWindowed(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterWindowed>())
        {
        }

        
        public Quanotia.Units.Volt VoltageL1MaxTp => GetU16<Quanotia.Units.Volt>(0, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Volt VoltageL1MinTp => GetU16<Quanotia.Units.Volt>(2, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Volt VoltageL1AvgTp => GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere CurrentL1MaxTp => GetS32<Quanotia.Units.Ampere>(6, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Ampere CurrentL1MinTp => GetS32<Quanotia.Units.Ampere>(10, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Ampere CurrentL1AvgTp => GetS32<Quanotia.Units.Ampere>(14, Quanotia.Units.Ampere.Centi);

        public Decimal PowerFactorL1MaxTp => GetS16(18) * 0.001M;

        public Decimal PowerFactorL1MinTp => GetS16(20) * 0.001M;

        public Decimal PowerFactorL1AvgTp => GetS16(22) * 0.001M;

        public Quanotia.Units.Watt ActivePowerL1MaxTp => GetS32<Quanotia.Units.Watt>(24, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.Watt ActivePowerL1MinTp => GetS32<Quanotia.Units.Watt>(28, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.Watt ActivePowerL1AvgTp => GetS32<Quanotia.Units.Watt>(32, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL1MaxTp => GetU32<Quanotia.Units.VoltAmps>(36, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL1MinTp => GetU32<Quanotia.Units.VoltAmps>(40, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL1AvgTp => GetU32<Quanotia.Units.VoltAmps>(44, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL1MaxTp => GetS32<Quanotia.Units.VoltAmpsReactive>(48, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL1MinTp => GetS32<Quanotia.Units.VoltAmpsReactive>(52, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL1AvgTp => GetS32<Quanotia.Units.VoltAmpsReactive>(56, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.Volt VoltageL2MaxTp => GetU16<Quanotia.Units.Volt>(60, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Volt VoltageL2MinTp => GetU16<Quanotia.Units.Volt>(62, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Volt VoltageL2AvgTp => GetU16<Quanotia.Units.Volt>(64, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere CurrentL2MaxTp => GetS32<Quanotia.Units.Ampere>(66, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Ampere CurrentL2MinTp => GetS32<Quanotia.Units.Ampere>(70, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Ampere CurrentL2AvgTp => GetS32<Quanotia.Units.Ampere>(74, Quanotia.Units.Ampere.Centi);

        public Decimal PowerFactorL2MaxTp => GetS16(78) * 0.001M;

        public Decimal PowerFactorL2MinTp => GetS16(80) * 0.001M;

        public Decimal PowerFactorL2AvgTp => GetS16(82) * 0.001M;

        public Quanotia.Units.Watt ActivePowerL2MaxTp => GetS32<Quanotia.Units.Watt>(84, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.Watt ActivePowerL2MinTp => GetS32<Quanotia.Units.Watt>(88, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.Watt ActivePowerL2AvgTp => GetS32<Quanotia.Units.Watt>(92, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL2MaxTp => GetU32<Quanotia.Units.VoltAmps>(96, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL2MinTp => GetU32<Quanotia.Units.VoltAmps>(100, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL2AvgTp => GetU32<Quanotia.Units.VoltAmps>(104, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL2MaxTp => GetS32<Quanotia.Units.VoltAmpsReactive>(108, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL2MinTp => GetS32<Quanotia.Units.VoltAmpsReactive>(112, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL2AvgTp => GetS32<Quanotia.Units.VoltAmpsReactive>(116, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.Volt VoltageL3MaxTp => GetU16<Quanotia.Units.Volt>(120, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Volt VoltageL3MinTp => GetU16<Quanotia.Units.Volt>(122, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Volt VoltageL3AvgTp => GetU16<Quanotia.Units.Volt>(124, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere CurrentL3MaxTp => GetS32<Quanotia.Units.Ampere>(126, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Ampere CurrentL3MinTp => GetS32<Quanotia.Units.Ampere>(130, Quanotia.Units.Ampere.Centi);

        public Quanotia.Units.Ampere CurrentL3AvgTp => GetS32<Quanotia.Units.Ampere>(134, Quanotia.Units.Ampere.Centi);

        public Decimal PowerFactorL3MaxTp => GetS16(138) * 0.001M;

        public Decimal PowerFactorL3MinTp => GetS16(140) * 0.001M;

        public Decimal PowerFactorL3AvgTp => GetS16(142) * 0.001M;

        public Quanotia.Units.Watt ActivePowerL3MaxTp => GetS32<Quanotia.Units.Watt>(144, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.Watt ActivePowerL3MinTp => GetS32<Quanotia.Units.Watt>(148, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.Watt ActivePowerL3AvgTp => GetS32<Quanotia.Units.Watt>(152, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL3MaxTp => GetU32<Quanotia.Units.VoltAmps>(156, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL3MinTp => GetU32<Quanotia.Units.VoltAmps>(160, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL3AvgTp => GetU32<Quanotia.Units.VoltAmps>(164, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL3MaxTp => GetS32<Quanotia.Units.VoltAmpsReactive>(168, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL3MinTp => GetS32<Quanotia.Units.VoltAmpsReactive>(172, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL3AvgTp => GetS32<Quanotia.Units.VoltAmpsReactive>(176, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.Frequency FrequencyL1MaxTp => GetU16<Quanotia.Units.Frequency>(180, Quanotia.Units.Frequency.Centi);

        public Quanotia.Units.Frequency FrequencyL1MinTp => GetU16<Quanotia.Units.Frequency>(182, Quanotia.Units.Frequency.Centi);

        public Quanotia.Units.Frequency FrequencyL1AvgTp => GetU16<Quanotia.Units.Frequency>(184, Quanotia.Units.Frequency.Centi);

        public Decimal TotalHarmonicDistortionVoltageL1Tp => GetU16(186) * 0.001M;

        public Decimal TotalHarmonicDistortionVoltageL2Tp => GetU16(188) * 0.001M;

        public Decimal TotalHarmonicDistortionVoltageL3Tp => GetU16(190) * 0.001M;
    }
}
