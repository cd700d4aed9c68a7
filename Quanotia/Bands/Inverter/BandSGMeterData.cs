namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandSGMeterData : DataBackedBand
    {
        public BandSGMeterData()
            : base(BandForge.GetMetadataFor<BandSGMeterData>(), false)
        {
        }

        public BandSGMeterData(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandSGMeterData>())
        {
        }

        public BandSGMeterData(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandSGMeterData>())
        {
        }

        // "Voltage data"
        public Quanotia.Units.Volt VoltageL1L2 => this.GetU16<Quanotia.Units.Volt>(0, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL1 => this.GetU16<Quanotia.Units.Volt>(2, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL2 => this.GetU16<Quanotia.Units.Volt>(4, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Ampere CurrentL1 => this.GetS32<Quanotia.Units.Ampere>(6, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Ampere CurrentL2 => this.GetS32<Quanotia.Units.Ampere>(10, Quanotia.Units.Ampere.Centi);
        public decimal PowerFactorL1 => (decimal)GetS16(14) * 0.001m;
        public decimal PowerFactorL2 => (decimal)GetS16(16) * 0.001m;
        public Quanotia.Units.Frequency FrequencyL1 => this.GetU16<Quanotia.Units.Frequency>(18, Quanotia.Units.Frequency.Centi);
        public Quanotia.Units.Watt ActivePowerL1 => this.GetS32<Quanotia.Units.Watt>(20, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.Watt ActivePowerL2 => this.GetS32<Quanotia.Units.Watt>(24, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL1 => this.GetU32<Quanotia.Units.VoltAmps>(28, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL2 => this.GetU32<Quanotia.Units.VoltAmps>(32, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.Ohm ImpedanceL1 => this.GetU16<Quanotia.Units.Ohm>(36, Quanotia.Units.Ohm.Centi);
        public Quanotia.Units.Ohm ImpedanceL2 => this.GetU16<Quanotia.Units.Ohm>(38, Quanotia.Units.Ohm.Centi);
        // Harmonics as read
        public decimal TotalHarmonicDistortionVoltageL1 => (decimal)GetU16(40) * 0.001m;
        public decimal ThirdHarmonicVoltageL1 => (decimal)GetU16(42) * 0.001m;
        public decimal FifthHarmonicVoltageL1 => (decimal)GetU16(44) * 0.001m;
        public decimal SeventhHarmonicVoltageL1 => (decimal)GetU16(46) * 0.001m;
        public decimal TotalHarmonicDistortionVoltageL2 => (decimal)GetU16(48) * 0.001m;
        public decimal ThirdHarmonicVoltageL2 => (decimal)GetU16(50) * 0.001m;
        public decimal FifthHarmonicVoltageL2 => (decimal)GetU16(52) * 0.001m;
        public decimal SeventhHarmonicVoltageL2 => (decimal)GetU16(54) * 0.001m;
        public decimal TotalHarmonicDistortionCurrentL1 => (decimal)GetU16(56) * 0.001m;
        public decimal TotalHarmonicDistortionCurrentL2 => (decimal)GetU16(58) * 0.001m;


        // "Min Max Data"
        public Quanotia.Units.Volt VoltageL1ToL2Max => this.GetU16<Quanotia.Units.Volt>(60, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL1ToL2Min => this.GetU16<Quanotia.Units.Volt>(62, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL1Max => this.GetU16<Quanotia.Units.Volt>(64, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL1Min => this.GetU16<Quanotia.Units.Volt>(66, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL2Max => this.GetU16<Quanotia.Units.Volt>(68, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL2Min => this.GetU16<Quanotia.Units.Volt>(70, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Ampere CurrentL1Max => this.GetS32<Quanotia.Units.Ampere>(72, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Ampere CurrentL1Min => this.GetS32<Quanotia.Units.Ampere>(76, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Ampere CurrentL2Max => this.GetS32<Quanotia.Units.Ampere>(80, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Ampere CurrentL2Min => this.GetS32<Quanotia.Units.Ampere>(84, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Watt ActivePowerL1Max => this.GetS32<Quanotia.Units.Watt>(88, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.Watt ActivePowerL1Min => this.GetS32<Quanotia.Units.Watt>(92, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.Watt ActivePowerL2Max => this.GetS32<Quanotia.Units.Watt>(96, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.Watt ActivePowerL2Min => this.GetS32<Quanotia.Units.Watt>(100, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL1Max => this.GetU32<Quanotia.Units.VoltAmps>(104, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL1Min => this.GetU32<Quanotia.Units.VoltAmps>(108, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL2Max => this.GetU32<Quanotia.Units.VoltAmps>(112, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL2Min => this.GetU32<Quanotia.Units.VoltAmps>(116, Quanotia.Units.VoltAmps.Deci);
        public decimal PowerFactorL1Max => (decimal)GetS16(120) * 0.001m;
        public decimal PowerFactorL1Min => (decimal)GetS16(122) * 0.001m;
        public decimal PowerFactorL2Max => (decimal)GetS16(124) * 0.001m;
        public decimal PowerFactorL2Min => (decimal)GetS16(126) * 0.001m;
        public Quanotia.Units.Frequency FrequencyL1Max => this.GetU16<Quanotia.Units.Frequency>(128, Quanotia.Units.Frequency.Centi);
        public Quanotia.Units.Frequency FrequencyL1Min => this.GetU16<Quanotia.Units.Frequency>(130, Quanotia.Units.Frequency.Centi);
        public Quanotia.Units.WattHour ActiveEnergySellL1 => this.GetU32<Quanotia.Units.WattHour>(132, Quanotia.Units.WattHour.Hecto);
        public Quanotia.Units.WattHour ActiveEnergySellL2 => this.GetU32<Quanotia.Units.WattHour>(136, Quanotia.Units.WattHour.Hecto);
        public Quanotia.Units.WattHour ActiveEnergyBuyL1 => this.GetU32<Quanotia.Units.WattHour>(140, Quanotia.Units.WattHour.Hecto);
        public Quanotia.Units.WattHour ActiveEnergyBuyL2 => this.GetU32<Quanotia.Units.WattHour>(144, Quanotia.Units.WattHour.Hecto);

        // "Average Data"
        public Quanotia.Units.Volt VoltageL1ToL2Avg => this.GetU16<Quanotia.Units.Volt>(148, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL1Avg => this.GetU16<Quanotia.Units.Volt>(150, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL2Avg => this.GetU16<Quanotia.Units.Volt>(152, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Ampere CurrentL1Avg => this.GetS32<Quanotia.Units.Ampere>(154, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Ampere CurrentL2Avg => this.GetS32<Quanotia.Units.Ampere>(158, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Watt ActivePowerL1Avg => this.GetS32<Quanotia.Units.Watt>(162, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.Watt ActivePowerL2Avg => this.GetS32<Quanotia.Units.Watt>(166, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL1Avg => this.GetU32<Quanotia.Units.VoltAmps>(170, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL2Avg => this.GetU32<Quanotia.Units.VoltAmps>(174, Quanotia.Units.VoltAmps.Deci);
        public decimal PowerFactorL1Avg => (decimal)GetS16(178) * 0.001m;
        public decimal PowerFactorL2Avg => (decimal)GetS16(180) * 0.001m;
        public Quanotia.Units.Frequency FrequencyL1Avg => this.GetU16<Quanotia.Units.Frequency>(182, Quanotia.Units.Frequency.Centi);

        // "Snap Shot Data"
        public Quanotia.Units.Volt VoltageL1ToL2Snapshot => this.GetU16<Quanotia.Units.Volt>(184, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL1Snapshot => this.GetU16<Quanotia.Units.Volt>(186, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Volt VoltageL2Snapshot => this.GetU16<Quanotia.Units.Volt>(188, Quanotia.Units.Volt.Deci);
        public Quanotia.Units.Ampere CurrentL1Snapshot => this.GetS32<Quanotia.Units.Ampere>(190, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Ampere CurrentL2Snapshot => this.GetS32<Quanotia.Units.Ampere>(194, Quanotia.Units.Ampere.Centi);
        public Quanotia.Units.Watt ActivePowerL1Snapshot => this.GetS32<Quanotia.Units.Watt>(198, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.Watt ActivePowerL2Snapshot => this.GetS32<Quanotia.Units.Watt>(202, Quanotia.Units.Watt.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL1Snapshot => this.GetU32<Quanotia.Units.VoltAmps>(206, Quanotia.Units.VoltAmps.Deci);
        public Quanotia.Units.VoltAmps ApparentPowerL2Snapshot => this.GetU32<Quanotia.Units.VoltAmps>(210, Quanotia.Units.VoltAmps.Deci);
        public decimal PowerFactorL1Snapshot => (decimal)GetS16(214) * 0.001m;
        public decimal PowerFactorL2Snapshot => (decimal)GetS16(216) * 0.001m;
        public Quanotia.Units.Frequency FrequencyL1Snapshot => this.GetU16<Quanotia.Units.Frequency>(218, Quanotia.Units.Frequency.Centi);
    }
}
