using System;
using System.Linq;
using Quanotia;

namespace Quanotia.Bands.Inverter
{
    // This is not to be edited, it is a generated file from Quanotia.Tools.BandGenerator
    // must be cautious that changing an existing band will have a high risk of breaking logs

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandTGTMeterData : Quanotia.Bands.DataBackedBand
    {
        public BandTGTMeterData() : base(Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterData>(), false)
        {
        }

        public BandTGTMeterData(byte[] bytes) : base(bytes, Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterData>())
        {
        }

        public BandTGTMeterData(string encodedBytes) : base(encodedBytes, Quanotia.Bands.BandForge.GetMetadataFor<BandTGTMeterData>())
        {
        }

        
        public Quanotia.Units.Volt VoltageL1Tp => GetU16<Quanotia.Units.Volt>(0, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere CurrentL1Tp => GetS32<Quanotia.Units.Ampere>(2, Quanotia.Units.Ampere.Centi);

        public Decimal PowerFactorL1Tp => GetS16(6) * 0.001M;

        public Quanotia.Units.Watt ActivePowerL1Tp => GetS32<Quanotia.Units.Watt>(8, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL1Tp => GetU32<Quanotia.Units.VoltAmps>(12, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL1Tp => GetS32<Quanotia.Units.VoltAmpsReactive>(16, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.Frequency FrequencyL1Tp => GetU16<Quanotia.Units.Frequency>(20, Quanotia.Units.Frequency.Centi);

        public Quanotia.Units.Volt VoltageL2Tp => GetU16<Quanotia.Units.Volt>(22, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere CurrentL2Tp => GetS32<Quanotia.Units.Ampere>(24, Quanotia.Units.Ampere.Centi);

        public Decimal PowerFactorL2Tp => GetS16(28) * 0.001M;

        public Quanotia.Units.Watt ActivePowerL2Tp => GetS32<Quanotia.Units.Watt>(30, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL2Tp => GetU32<Quanotia.Units.VoltAmps>(34, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL2Tp => GetS32<Quanotia.Units.VoltAmpsReactive>(38, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.Volt VoltageL3Tp => GetU16<Quanotia.Units.Volt>(42, Quanotia.Units.Volt.Deci);

        public Quanotia.Units.Ampere CurrentL3Tp => GetS32<Quanotia.Units.Ampere>(44, Quanotia.Units.Ampere.Centi);

        public Decimal PowerFactorL3Tp => GetS16(48) * 0.001M;

        public Quanotia.Units.Watt ActivePowerL3Tp => GetS32<Quanotia.Units.Watt>(50, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.VoltAmps ApparentPowerL3Tp => GetU32<Quanotia.Units.VoltAmps>(54, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmpsReactive ReactivePowerL3Tp => GetS32<Quanotia.Units.VoltAmpsReactive>(58, Quanotia.Units.VoltAmpsReactive.Deci);

        public Quanotia.Units.Watt ActivePowerTotalTp => GetS32<Quanotia.Units.Watt>(62, Quanotia.Units.Watt.Deci);

        public Quanotia.Units.VoltAmps ReactivePowerTotalTp => GetS32<Quanotia.Units.VoltAmps>(66, Quanotia.Units.VoltAmps.Deci);

        public Quanotia.Units.VoltAmpsReactive ApparentPowerTotalTp => GetU32<Quanotia.Units.VoltAmpsReactive>(70, Quanotia.Units.VoltAmpsReactive.Deci);

        public Decimal PowerFactorTotalTp => GetS16(74) * 0.001M;
    }
}
