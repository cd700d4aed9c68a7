using System.CodeDom.Compiler;
using Newtonsoft.Json;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;
using NodaTime;
using NodaTime.Extensions;
using NodaTime.Text;

#pragma warning disable S1135 // Track uses of "TODO" tags
#pragma warning disable S1066 // Collapsible "if" statements should be merged
#pragma warning disable S1199 // Nested block
#pragma warning disable S927  // Rename parameter (v)
#pragma warning disable S4487 // Unread private fields
#pragma warning disable S1172 // Remove unused method parameter
#pragma warning disable S1075 // URIs should not be hardcoded
#pragma warning disable S4040 // Culture and string comparisons

// ReSharper disable ConvertToAutoPropertyWithPrivateSetter
namespace Quanotia.Bands.Inverter
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESGMeterData : DataBackedBand
    {
        public BandESGMeterData()
            : base(BandForge.GetMetadataFor<BandESGMeterData>(), false)
        {

        }

        public BandESGMeterData(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGMeterData>())
        {
        }

        public BandESGMeterData(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGMeterData>())
        {
        }
        public ushort CommunicationsMode => GetU16(0);
        public ushort RSSI => GetU16(2);
        public ushort MeterManufacturerCode => GetU16(4);
        public MeterConnectStatus MeterConnectStatusL1 => (MeterConnectStatus)GetMaskedU16(6, 3, 0);
        public MeterConnectStatus MeterConnectStatusL2 => (MeterConnectStatus)GetMaskedU16(6, 48, 4);
        public MeterConnectStatus MeterConnectStatusL3 => (MeterConnectStatus)GetMaskedU16(6, 768, 8);
        public bool MeterStatus => GetBool<int>(GetU16(8), 1, 0, false);
        public Watt MTActivePowerL1Unused => GetS16<Watt>(10, Watt.Unit);
        public Watt MTActivePowerL2Unused => GetS16<Watt>(12, Watt.Unit);
        public Watt MTActivePowerL3Unused => GetS16<Watt>(14, Watt.Unit);
        public Watt MTTotalActivePowerUnused => GetS16<Watt>(16, Watt.Unit);
        public VoltAmpsReactive MTTotalReactivePowerUnused => GetS16<VoltAmpsReactive>(18, VoltAmpsReactive.Unit);
        public decimal MeterPowerFactorL1 => GetS16(20) * (0.001M);
        public decimal MeterPowerFactorL2 => GetS16(22) * (0.001M);
        public decimal MeterPowerFactorL3 => GetS16(24) * (0.001M);
        public decimal MeterTotalPowerfactor => GetS16(26) * (0.001M);
        public Frequency MeterFrequency => GetU16<Frequency>(28, Frequency.Centi);
        public WattHour MeterETotalSell => GetFloat<WattHour>(30, WattHour.Unit);
        public WattHour MeterETotalBuy => GetFloat<WattHour>(34, WattHour.Unit);
        public Watt MeterActivePowerL1 => GetS32<Watt>(38, Watt.Unit);
        public Watt MeterActivePowerL2 => GetS32<Watt>(42, Watt.Unit);
        public Watt MeterActivePowerL3 => GetS32<Watt>(46, Watt.Unit);
        public Watt MeterTotalActivePower => GetS32<Watt>(50, Watt.Unit);
        public VoltAmpsReactive MeterReactivePowerL1 => GetS32<VoltAmpsReactive>(54, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MeterReactivePowerL2 => GetS32<VoltAmpsReactive>(58, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MeterReactivePowerL3 => GetS32<VoltAmpsReactive>(62, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MeterTotalReactivePower => GetS32<VoltAmpsReactive>(66, VoltAmpsReactive.Unit);
        public VoltAmps MTApparentPowerL1 => GetS32<VoltAmps>(70, VoltAmps.Unit);
        public VoltAmps MTApparentPowerL2 => GetS32<VoltAmps>(74, VoltAmps.Unit);
        public VoltAmps MTApparentPowerL3 => GetS32<VoltAmps>(78, VoltAmps.Unit);
        public VoltAmps MTTotalApparentPower => GetS32<VoltAmps>(82, VoltAmps.Unit);
        public MeterType MeterType => (MeterType)GetU16(86);
        public ushort MeterSoftwareVersion => GetU16(88);
        public Watt MeterCT2Activepower => GetS32<Watt>(90, Watt.Unit);
        public WattHour CT2ETotalSell => GetU32<WattHour>(94, (0.01M) * WattHour.Kilo);
        public WattHour CT2ETotalBuy => GetU32<WattHour>(98, (0.01M) * WattHour.Kilo);
        public ushort MeterCT2Status => GetU16(102);
        public Volt MeterVoltageL1 => GetU16<Volt>(104, Volt.Deci);
        public Volt MeterVoltageL2 => GetU16<Volt>(106, Volt.Deci);
        public Volt MeterVoltageL3 => GetU16<Volt>(108, Volt.Deci);
        public Ampere MeterCurrentL1 => GetU16<Ampere>(110, Ampere.Deci);
        public Ampere MeterCurrentL2 => GetU16<Ampere>(112, Ampere.Deci);
        public Ampere MeterCurrentL3 => GetU16<Ampere>(114, Ampere.Deci);
    }
}
