namespace Quanotia.Bands.Inverter
{
using System.CodeDom.Compiler;
using Quanotia.Bands;
using Quanotia.Contracts.Telemetry;

    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2InverterMeterData : DataBackedBand
    {
        public BandH2InverterMeterData() : base(BandForge.GetMetadataFor<BandH2InverterMeterData>(),false)
        {
        }

        public BandH2InverterMeterData(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandH2InverterMeterData>())
        {
        }

        public BandH2InverterMeterData(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterMeterData>())
        {
        }


        /// <summary>
        /// Meter voltage l1
        /// </summary>
        public Quanotia.Units.Volt MeterVoltageL1 => GetU16<Quanotia.Units.Volt>(0,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Meter current l1
        /// </summary>
        public Quanotia.Units.Ampere MeterCurrentL1 => GetU16<Quanotia.Units.Ampere>(2,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// Meter frequency l1
        /// </summary>
        public Quanotia.Units.Frequency MeterFrequencyL1 => GetU16<Quanotia.Units.Frequency>(4,Quanotia.Units.Frequency.Centi);
        /// <summary>
        /// Meter active power L1
        /// </summary>
        public Quanotia.Units.Watt MeterActivePowerL1 => GetU16<Quanotia.Units.Watt>(6,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// Meter voltage L2
        /// </summary>
        public Quanotia.Units.Volt MeterVoltageL2 => GetU16<Quanotia.Units.Volt>(8,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Meter active power L2
        /// </summary>
        public Quanotia.Units.Watt MeterActivePowerL2 => GetU16<Quanotia.Units.Watt>(10,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// Meter voltage L3
        /// </summary>
        public Quanotia.Units.Volt MeterVoltageL3 => GetU16<Quanotia.Units.Volt>(12,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Meter active power L3
        /// </summary>
        public Quanotia.Units.Watt MeterActivePowerL3 => GetU16<Quanotia.Units.Watt>(14,Quanotia.Units.Watt.Unit);
    }
}
