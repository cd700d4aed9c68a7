using System.CodeDom.Compiler;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

// ReSharper disable All

namespace Quanotia.Bands.Inverter
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PMeterData
        : DataBackedBand
    {
        public BandEH1PMeterData() : base(BandForge.GetMetadataFor<BandEH1PMeterData>(), false)
        {
        }

        public BandEH1PMeterData(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandEH1PMeterData>())
        {
        }

        public BandEH1PMeterData(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandEH1PMeterData>())
        {
        }

        public Volt MeterVoltageL1 => GetU16<Volt>(0, Volt.Deci);
        public Ampere MeterCurrentL1 => GetU16<Ampere>(2, Ampere.Centi);
        public Volt MeterVoltageL2 => GetU16<Volt>(4, Volt.Deci);
        public Ampere MeterCurrentL2 => GetU16<Ampere>(6, Ampere.Centi);
        public Volt MeterVoltageL3 => GetU16<Volt>(8, Volt.Deci);
        public Ampere MeterCurrentL3 => GetU16<Ampere>(10, Ampere.Centi);
        public Watt MeterActivePowerL1 => GetS32<Watt>(12, Watt.Unit);
        public Watt MeterActivePowerL2 => GetS32<Watt>(16, Watt.Unit);
        public Watt MeterActivePowerL3 => GetS32<Watt>(20, Watt.Unit);
        public Watt MeterActivePowerTotal => GetS32<Watt>(24, Watt.Unit);
        public VoltAmpsReactive MeterReactivePowerL1 => GetS32<VoltAmpsReactive>(28, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MeterReactivePowerL2 => GetS32<VoltAmpsReactive>(32, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MeterReactivePowerL3 => GetS32<VoltAmpsReactive>(36, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MeterReactivePowerTotal => GetS32<VoltAmpsReactive>(40, VoltAmpsReactive.Unit);
        public VoltAmps MeterApparentPowerL1 => GetS32<VoltAmps>(44, VoltAmps.Unit);
        public VoltAmps MeterApparentPowerL2 => GetS32<VoltAmps>(48, VoltAmps.Unit);
        public VoltAmps MeterApparentPowerL3 => GetS32<VoltAmps>(52, VoltAmps.Unit);
        public VoltAmps MeterApparentPowerTotal => GetS32<VoltAmps>(56, VoltAmps.Unit);
        public decimal MeterPowerFactor => GetS16(60) * 0.01m;
        public Frequency MeterFrequency => GetU16<Frequency>(62, Frequency.Centi);
        public WattHour MeterEnergyBuy => GetU32<WattHour>(64, WattHour.Deca);
        public WattHour MeterEnergySell => GetU32<WattHour>(68, WattHour.Deca);
        public InverterOperatingStatus InverterOperatingStatus => (InverterOperatingStatus)GetU16(72);
        public FunctionOperationStatus2 FunctionOperationStatus2 => (FunctionOperationStatus2)GetU16(74);
        public AA55 OptimizeRevenueFeature => (AA55)GetU16(76);
        public SingleHandleResult InverterMeterTestResult => (SingleHandleResult)GetU16(78);
        public ushort GridFaultCode => GetU16(80);
        public ushort EquipmentFaultCode => GetU16(82);
        public ushort BatteryFaultCode1 => GetU16(84);
        public ushort BatteryFaultCode2 => GetU16(86);
    }
}
