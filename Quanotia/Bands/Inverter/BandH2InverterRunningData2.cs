namespace Quanotia.Bands.Inverter
{
using System.CodeDom.Compiler;
using Quanotia.Bands;
using Quanotia.Contracts.Telemetry;

    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2InverterRunningData2 : DataBackedBand
    {
        public BandH2InverterRunningData2() : base(BandForge.GetMetadataFor<BandH2InverterRunningData2>(),false)
        {
        }

        public BandH2InverterRunningData2(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandH2InverterRunningData2>())
        {
        }

        public BandH2InverterRunningData2(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterRunningData2>())
        {
        }


        /// <summary>
        /// Grid port voltage L1
        /// </summary>
        public Quanotia.Units.Volt GridPortVoltageL1 => GetU16<Quanotia.Units.Volt>(0,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Grid port current L1
        /// </summary>
        public Quanotia.Units.Ampere GridPortCurrentL1 => GetS16<Quanotia.Units.Ampere>(2,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// Grid port frequency L1
        /// </summary>
        public Quanotia.Units.Frequency GridPortFrequencyL1 => GetU16<Quanotia.Units.Frequency>(4,Quanotia.Units.Frequency.Centi);
        /// <summary>
        /// Grid port DC componenet
        /// </summary>
        public Quanotia.Units.Ampere GridPortDCComponentL1 => GetS16<Quanotia.Units.Ampere>(6,Quanotia.Units.Ampere.Milli);
        /// <summary>
        /// Grid port active power l1
        /// </summary>
        public Quanotia.Units.Watt GridPortActivePowerL1 => GetS16<Quanotia.Units.Watt>(8,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// Grid port apparent power l1
        /// </summary>
        public Quanotia.Units.VoltAmps GridPortApparentPowerL1 => GetU16<Quanotia.Units.VoltAmps>(10,Quanotia.Units.VoltAmps.Unit);
        /// <summary>
        /// Grid power factor L1
        /// </summary>
        public decimal GridPortPowerFactorL1 => GetS16(12) * 0.001m;
        /// <summary>
        /// Grid port voltage L2 
        /// </summary>
        public Quanotia.Units.Volt GridPortVoltageL2 => GetU16<Quanotia.Units.Volt>(14,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Grid port current L2
        /// </summary>
        public Quanotia.Units.Ampere GridPortCurrentL2 => GetS16<Quanotia.Units.Ampere>(16,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// Grid port frequency L2
        /// </summary>
        public Quanotia.Units.Frequency GridPortFrequencyL2 => GetU16<Quanotia.Units.Frequency>(18,Quanotia.Units.Frequency.Centi);
        /// <summary>
        /// Grid port DC component l2
        /// </summary>
        public Quanotia.Units.Ampere GridPortDCComponentL2 => GetS16<Quanotia.Units.Ampere>(20,Quanotia.Units.Ampere.Milli);
        /// <summary>
        /// Grid port active power L2
        /// </summary>
        public Quanotia.Units.Watt GridPortActivePowerL2 => GetS16<Quanotia.Units.Watt>(22,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// Grid port apparent power l2
        /// </summary>
        public Quanotia.Units.VoltAmps GridPortApparentPowerL2 => GetU16<Quanotia.Units.VoltAmps>(24,Quanotia.Units.VoltAmps.Unit);
        /// <summary>
        /// grid port power factor l2
        /// </summary>
        public decimal GridPortPowerFactorL2 => GetS16(26) * 0.001m;
        /// <summary>
        /// grid port voltage L3
        /// </summary>
        public Quanotia.Units.Volt GridPortVoltageL3 => GetU16<Quanotia.Units.Volt>(28,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// grid port current l3
        /// </summary>
        public Quanotia.Units.Ampere GridPortCurrentL3 => GetS16<Quanotia.Units.Ampere>(30,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// grid port frequency l3
        /// </summary>
        public Quanotia.Units.Frequency GridPortFrequencyL3 => GetU16<Quanotia.Units.Frequency>(32,Quanotia.Units.Frequency.Centi);
        /// <summary>
        /// grid port dc componnets l3
        /// </summary>
        public Quanotia.Units.Ampere GridPortDCComponentL3 => GetS16<Quanotia.Units.Ampere>(34,Quanotia.Units.Ampere.Milli);
        /// <summary>
        /// grid port active power L3
        /// </summary>
        public Quanotia.Units.Watt GridPortActivePowerL3 => GetS16<Quanotia.Units.Watt>(36,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// grid port apparent power L3
        /// </summary>
        public Quanotia.Units.VoltAmps GridPortApparentPowerL3 => GetU16<Quanotia.Units.VoltAmps>(38,Quanotia.Units.VoltAmps.Unit);
        /// <summary>
        /// grid port power factor l3
        /// </summary>
        public decimal GridPortPowerFactorL3 => GetS16(40) * 0.001m;
        /// <summary>
        /// Grid inverter voltage L1
        /// </summary>
        public Quanotia.Units.Volt InverterVoltageL1 => GetU16<Quanotia.Units.Volt>(42,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Grid inverter current l1
        /// </summary>
        public Quanotia.Units.Ampere InverterCurrentL1 => GetS16<Quanotia.Units.Ampere>(44,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// Grid inverter frequency l1
        /// </summary>
        public Quanotia.Units.Frequency InverterFrequencyL1 => GetU16<Quanotia.Units.Frequency>(46,Quanotia.Units.Frequency.Centi);
        /// <summary>
        /// Grid power l1
        /// </summary>
        public Quanotia.Units.Watt InverterActivePowerL1 => GetS16<Quanotia.Units.Watt>(48,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// Grid apparent power l1
        /// </summary>
        public Quanotia.Units.VoltAmps InverterApparentPowerL1 => GetU16<Quanotia.Units.VoltAmps>(50,Quanotia.Units.VoltAmps.Unit);
        /// <summary>
        /// inverter voltage l2
        /// </summary>
        public Quanotia.Units.Volt InverterVoltageL2 => GetU16<Quanotia.Units.Volt>(52,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Grid power current l2
        /// </summary>
        public Quanotia.Units.Ampere InverterCurrentL2 => GetS16<Quanotia.Units.Ampere>(54,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// Grid inverter frequency l2
        /// </summary>
        public Quanotia.Units.Frequency InverterFrequencyL2 => GetU16<Quanotia.Units.Frequency>(56,Quanotia.Units.Frequency.Centi);
        /// <summary>
        /// Grid inverter active power l2
        /// </summary>
        public Quanotia.Units.Watt InverterActivePowerL2 => GetS16<Quanotia.Units.Watt>(58,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// Grid inverter apparent power l2
        /// </summary>
        public Quanotia.Units.VoltAmps InverterApparentPowerL2 => GetU16<Quanotia.Units.VoltAmps>(60,Quanotia.Units.VoltAmps.Unit);
        /// <summary>
        /// Grid inverter voltage l3
        /// </summary>
        public Quanotia.Units.Volt InverterVoltageL3 => GetU16<Quanotia.Units.Volt>(62,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Grid inverter current l3
        /// </summary>
        public Quanotia.Units.Ampere InverterCurrentL3 => GetS16<Quanotia.Units.Ampere>(64,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// Grid inverter frequency l3
        /// </summary>
        public Quanotia.Units.Frequency InverterFrequencyL3 => GetU16<Quanotia.Units.Frequency>(66,Quanotia.Units.Frequency.Centi);
        /// <summary>
        /// Grid inverter active power l3
        /// </summary>
        public Quanotia.Units.Watt InverterActivePowerL3 => GetS16<Quanotia.Units.Watt>(68,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// Grid inverter apparent power l3
        /// </summary>
        public Quanotia.Units.VoltAmps InverterApparentPowerL3 => GetU16<Quanotia.Units.VoltAmps>(70,Quanotia.Units.VoltAmps.Unit);
    }
}
