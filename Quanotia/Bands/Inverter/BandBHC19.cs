using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter
{
    using System.CodeDom.Compiler;
    [GeneratedCode("Quanotia.Tools.BandGenerator","1.0.0.0")]
    public class BandBHC19 : DataBackedBand, IBandBHC
    {
        public BandBHC19() : base(BandForge.GetMetadataFor<BandBHC19>(), false)
        { }

        public BandBHC19(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandBHC19>()) { }

        public BandBHC19(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandBHC19>()) { }

        public ushort CommunicationsMode => GetU16(0);

        public ushort RSSI => GetU16(2);

        public ushort ManufacturerCode => GetU16(4);

        public MeterConnectStatus MeterConnectStatusL1 => (MeterConnectStatus)GetMaskedU16(6, 3, 0);

        public MeterConnectStatus MeterConnectStatusL2 => (MeterConnectStatus)GetMaskedU16(6, 48, 4);

        public MeterConnectStatus MeterConnectStatusL3 => (MeterConnectStatus)GetMaskedU16(6, 768, 8);

        public bool MeterStatus => GetBool<int>(GetU16(8), 1, 0, false);

        public Watt MTActivePowerL1Unused => GetS16(10, Watt.Unit);

        public Watt MTActivePowerL2Unused => GetS16(12, Watt.Unit);

        public Watt MTActivePowerL3Unused => GetS16(14, Watt.Unit);

        public Watt MTTotalActivePowerUnused => GetS16(16, Watt.Unit);

        public VoltAmpsReactive MTTotalReactivePowerUnused => GetU16<VoltAmpsReactive>(18, VoltAmpsReactive.Unit);

        public decimal PhaseL1PowerFactor => ((decimal)GetS16(20)) * 0.001m;

        public decimal PhaseL2PowerFactor => ((decimal)GetS16(22)) * 0.001m;

        public decimal PhaseL3PowerFactor => ((decimal)GetS16(24)) * 0.001m;

        public decimal TotalPowerfactor => ((decimal)GetS16(26)) * 0.001m;

        public Frequency Frequency => GetU16(28, Frequency.Centi); // looks like 0.01Hz

        public WattHour ETotalSell => GetFloat(30, WattHour.Unit);

        public WattHour ETotalBuy => GetFloat(34, WattHour.Unit);

        public Watt MTActivePowerL1 => GetS32(38, Watt.Unit);

        public Watt MTActivePowerL2 => GetS32(42, Watt.Unit);

        public Watt MTActivePowerL3 => GetS32(46, Watt.Unit);

        public Watt MTTotalActivePower => GetS32(50, Watt.Unit);

        public VoltAmpsReactive MTReactivePowerL1 => GetS32(54, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTReactivePowerL2 => GetS32(58, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTReactivePowerL3 => GetS32(62, VoltAmpsReactive.Unit);

        public VoltAmpsReactive MTTotalReactivePower => GetS32(66, VoltAmpsReactive.Unit);

        public VoltAmps MTApparentPowerL1 => GetS32(70, VoltAmps.Unit);

        public VoltAmps MTApparentPowerL2 => GetS32(74, VoltAmps.Unit);

        public VoltAmps MTApparentPowerL3 => GetS32(78, VoltAmps.Unit);

        public VoltAmps MTTotalApparentPower => GetS32(82, VoltAmps.Unit);

        public MeterType MeterType => (MeterType)GetU16(86);

        public ushort MeterSoftwareVersion => GetU16(88);

        public Watt MeterCT2Activepower => GetS32(90, Watt.Unit);

        public uint CT2ETotalSell => GetU32(94);

        public uint CT2ETotalBuy => GetU32(98);

        public bool MeterCT2Status => GetBool<int>(GetU16(102), 1, 0, false);

        public Volt MeterVoltageL1 => GetU16(104, Volt.Deci);

        public Volt MeterVoltageL2 => GetU16(106, Volt.Deci);

        public Volt MeterVoltageL3 => GetU16(108, Volt.Deci);

        public Ampere MeterCurrentL1 => GetU16(110, Ampere.Deci);

        public Ampere MeterCurrentL2 => GetU16(112, Ampere.Deci);

        public Ampere MeterCurrentL3 => GetU16(114, Ampere.Deci);


    }
}
