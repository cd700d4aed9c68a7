using Quanotia.Units;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandStackInfo : DataBackedBand
    {
        public BandStackInfo() : base(BandForge.GetMetadataFor<BandStackInfo>(), false)
        {
        }
        public BandStackInfo(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandStackInfo>())
        {
        }
        public BandStackInfo(string encodedBytes) : 
            base(encodedBytes, BandForge.GetMetadataFor<BandStackInfo>())
        {
        }
        public Volt AvgVoltage => this.GetU16<Volt>(0, Volt.Milli);
        public Ampere TotalCurrent => this.GetS16<Ampere>(2, Ampere.Centi);
        public decimal SOC => (decimal)GetU8(4) * 0.01M;
        public ushort NumCyclesAvg => GetU16(5);
        public ushort NumCyclesMax => GetU16(7);
        public decimal SOHAvg => (decimal)GetU8(9) * 0.01M;
        public decimal SOHMin => (decimal)GetU8(10) * 0.01M;
        public Volt CellVoltageMax => this.GetS16<Volt>(11, Volt.Milli);
        public ushort CellVoltageMaxModuleNum => GetU16(13);
        public Volt CellVoltageMin => this.GetS16<Volt>(15, Volt.Milli);
        public ushort CellVoltageMinModuleNum => GetU16(17);
        public Celsius CellTempAvg => this.GetS16<Kelvin>(19, Kelvin.Deci).ToCelsius();
        public Celsius CellTempMax => this.GetS16<Kelvin>(21, Kelvin.Deci).ToCelsius();
        public ushort CellTempMaxModuleNum => GetU16(23);
        public Celsius CellTempMin => this.GetS16<Kelvin>(25, Kelvin.Deci).ToCelsius();
        public ushort CellTempMinModuleNum => GetU16(27);
        public Celsius MOSFETTempAvg => this.GetS16<Kelvin>(29, Kelvin.Deci).ToCelsius();
        public Celsius MOSFETTempMax => this.GetS16<Kelvin>(31, Kelvin.Deci).ToCelsius();
        public ushort MOSFETTempMaxModuleNum => GetU16(33);
        public Celsius MOSFETTempMin => this.GetS16<Kelvin>(35, Kelvin.Deci).ToCelsius();
        public ushort MOSFETTempMinModuleNum => GetU16(37);
        public Celsius BMSTempAvg => this.GetS16<Kelvin>(39, Kelvin.Deci).ToCelsius();
        public Celsius BMSTempMax => this.GetS16<Kelvin>(41, Kelvin.Deci).ToCelsius();
        public ushort BMSTempMaxModuleNum => GetU16(43);
        public Celsius BMSTempMin => this.GetS16<Kelvin>(45, Kelvin.Deci).ToCelsius();
        public ushort BMSTempMinModuleNum => GetU16(47);
    }
}
