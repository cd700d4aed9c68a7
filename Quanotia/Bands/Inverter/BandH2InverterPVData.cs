namespace Quanotia.Bands.Inverter
{
using System.CodeDom.Compiler;
using Quanotia.Bands;
using Quanotia.Contracts.Telemetry;

    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2InverterPVData : DataBackedBand
    {
        public BandH2InverterPVData() : base(BandForge.GetMetadataFor<BandH2InverterPVData>(),false)
        {
        }

        public BandH2InverterPVData(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandH2InverterPVData>())
        {
        }

        public BandH2InverterPVData(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandH2InverterPVData>())
        {
        }


        /// <summary>
        /// PV1 voltage
        /// </summary>
        public Quanotia.Units.Volt PV1Voltage => GetU16<Quanotia.Units.Volt>(0,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// PV1 current
        /// </summary>
        public Quanotia.Units.Ampere PV1Current => GetU16<Quanotia.Units.Ampere>(2,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// PV1 power
        /// </summary>
        public Quanotia.Units.Watt PV1Power => GetU16<Quanotia.Units.Watt>(4,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// Pv2 voltage
        /// </summary>
        public Quanotia.Units.Volt PV2Voltage => GetU16<Quanotia.Units.Volt>(6,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// Pv2 current
        /// </summary>
        public Quanotia.Units.Ampere PV2Current => GetU16<Quanotia.Units.Ampere>(8,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// PV2 power
        /// </summary>
        public Quanotia.Units.Watt PV2Power => GetU16<Quanotia.Units.Watt>(10,Quanotia.Units.Watt.Unit);
        /// <summary>
        /// PV3 voltage
        /// </summary>
        public Quanotia.Units.Volt PV3Voltage => GetU16<Quanotia.Units.Volt>(12,Quanotia.Units.Volt.Deci);
        /// <summary>
        /// PV3 current
        /// </summary>
        public Quanotia.Units.Ampere PV3Current => GetU16<Quanotia.Units.Ampere>(14,Quanotia.Units.Ampere.Centi);
        /// <summary>
        /// PV3 Power
        /// </summary>
        public Quanotia.Units.Watt PV3Power => GetU16<Quanotia.Units.Watt>(16,Quanotia.Units.Watt.Unit);
    }
}
