using Quanotia.Contracts.Batteries.PylonLV;
using Quanotia.Units;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandModuleAnalogData : DataBackedBand
    {
        public BandModuleAnalogData() : base(BandForge.GetMetadataFor<BandModuleAnalogData>(), false)
        {
        }
        public BandModuleAnalogData(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandModuleAnalogData>())
        {
        }
        public BandModuleAnalogData(string encodedBytes) : 
            base(encodedBytes, BandForge.GetMetadataFor<BandModuleAnalogData>())
        {
        }
        public PylonInfoFlagState InfoFlag42 => (PylonInfoFlagState)GetU8(0);
        public byte CommandValue42 => GetU8(1);
        public byte NumberOfCells42 => GetU8(2);
        public Volt Cell1Voltage => this.GetS16<Volt>(3, Volt.Milli);
        public Volt Cell2Voltage => this.GetS16<Volt>(5, Volt.Milli);
        public Volt Cell3Voltage => this.GetS16<Volt>(7, Volt.Milli);
        public Volt Cell4Voltage => this.GetS16<Volt>(9, Volt.Milli);
        public Volt Cell5Voltage => this.GetS16<Volt>(11, Volt.Milli);
        public Volt Cell6Voltage => this.GetS16<Volt>(13, Volt.Milli);
        public Volt Cell7Voltage => this.GetS16<Volt>(15, Volt.Milli);
        public Volt Cell8Voltage => this.GetS16<Volt>(17, Volt.Milli);
        public Volt Cell9Voltage => this.GetS16<Volt>(19, Volt.Milli);
        public Volt Cell10Voltage => this.GetS16<Volt>(21, Volt.Milli);
        public Volt Cell11Voltage => this.GetS16<Volt>(23, Volt.Milli);
        public Volt Cell12Voltage => this.GetS16<Volt>(25, Volt.Milli);
        public Volt Cell13Voltage => this.GetS16<Volt>(27, Volt.Milli);
        public Volt Cell14Voltage => this.GetS16<Volt>(29, Volt.Milli);
        public Volt Cell15Voltage => this.GetS16<Volt>(31, Volt.Milli);
        public Volt? Cell16Voltage => NumberOfCells42 != 16 ? (Volt?)null : this.GetS16<Volt>(33, Volt.Milli);
        public byte NumberOfTempSensors => GetU8(3 + NumberOfCells42 * 2);
        public Celsius? TempBMSBoard => NumberOfTempSensors < 1 ? (Celsius?)null : this.GetS16<Kelvin>(4 + NumberOfCells42 * 2, Kelvin.Deci).ToCelsius();
        public Celsius? CellTempAvgGroup1 => NumberOfTempSensors < 3 ? (Celsius?)null : this.GetS16<Kelvin>(6 + NumberOfCells42 * 2, Kelvin.Deci).ToCelsius();
        public Celsius? CellTempAvgGroup2 => NumberOfTempSensors < 4 ? (Celsius?)null : this.GetS16<Kelvin>(8 + NumberOfCells42 * 2, Kelvin.Deci).ToCelsius();
        public Celsius? CellTempAvgGroup3 => NumberOfTempSensors < 5 ? (Celsius?)null : this.GetS16<Kelvin>(10 + NumberOfCells42 * 2, Kelvin.Deci).ToCelsius();
        public Celsius? CellTempAvgGroup4 => NumberOfTempSensors < 6 ? (Celsius?)null : this.GetS16<Kelvin>(12 + NumberOfCells42 * 2, Kelvin.Deci).ToCelsius();
        public Celsius? MOSFETTemp => NumberOfTempSensors < 2 ? (Celsius?)null : this.GetS16<Kelvin>(2 + (NumberOfCells42 + NumberOfTempSensors) * 2, Kelvin.Deci).ToCelsius();
        public Ampere ModuleCurrent => this.GetS16<Ampere>(4 + (NumberOfCells42 + NumberOfTempSensors) * 2, Ampere.Deci);
        public Volt ModuleVoltage => this.GetU16<Volt>(6 + (NumberOfCells42 + NumberOfTempSensors) * 2, Volt.Milli);
        public Capacity RemainingCapacitySmallBatt => this.GetU16<Capacity>(8 + (NumberOfCells42 + NumberOfTempSensors) * 2, Capacity.Milli);
        public PylonUserDefined UserDefined => (PylonUserDefined)GetU8(10 + (NumberOfCells42 + NumberOfTempSensors) * 2);
        public Capacity TotalCapacitySmallBatt => this.GetU16<Capacity>(11 + (NumberOfCells42 + NumberOfTempSensors) * 2, Capacity.Milli);
        public ushort CycleNumber => GetU16(13 + (NumberOfCells42 + NumberOfTempSensors) * 2);
        public Capacity? RemainingCapacity => GetU24(15 + (NumberOfCells42 + NumberOfTempSensors) * 2) * Capacity.Milli;
        public Capacity? TotalCapacity => GetU24(18 + (NumberOfCells42 + NumberOfTempSensors) * 2) * Capacity.Milli;
    }
}
