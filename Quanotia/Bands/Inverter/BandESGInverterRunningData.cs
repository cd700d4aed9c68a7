using System;
using System.CodeDom.Compiler;
using Newtonsoft.Json;
using NodaTime;
using NodaTime.Extensions;
using NodaTime.Text;
using Quanotia.Units;
using Quanotia.Contracts.Telemetry;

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
    public class BandESGInverterRunningData : DataBackedBand
    {
        public BandESGInverterRunningData()
            : base(BandForge.GetMetadataFor<BandESGInverterRunningData>(), false)
        {

        }

        public BandESGInverterRunningData(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandESGInverterRunningData>())
        {
        }

        public BandESGInverterRunningData(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandESGInverterRunningData>())
        {
        }
        public DateTime RTCTime => GetDateTime(0);
        public Volt Vpv1 => GetU16<Volt>(6, Volt.Deci);
        public Ampere Ipv1 => GetU16<Ampere>(8, Ampere.Deci);
        public Watt Ppv1 => GetU32<Watt>(10, Watt.Unit);
        public Volt Vpv2 => GetU16<Volt>(14, Volt.Deci);
        public Ampere Ipv2 => GetU16<Ampere>(16, Ampere.Deci);
        public Watt Ppv2 => GetU32<Watt>(18, Watt.Unit);
        public Volt Vpv3 => GetU16<Volt>(22, Volt.Deci);
        public Ampere Ipv3 => GetU16<Ampere>(24, Ampere.Deci);
        public Watt Ppv3 => GetU32<Watt>(26, Watt.Unit);
        public Volt Vpv4 => GetU16<Volt>(30, Volt.Deci);
        public Ampere Ipv4 => GetU16<Ampere>(32, Ampere.Deci);
        public Watt Ppv4 => GetU32<Watt>(34, Watt.Unit);
        public PvMode PV1Mode => (PvMode)(byte)GetMaskedU32(38, 3u, 0);
        public Volt VInverterGridL1 => GetU16<Volt>(42, Volt.Deci);
        public Ampere IInverterGridL1 => GetU16<Ampere>(44, Ampere.Deci);
        public Frequency FInverterGridL1 => GetU16<Frequency>(46, Frequency.Centi);
        public Watt PInverterGridL1 => GetS32<Watt>(48, Watt.Unit);
        public Volt VInverterGridL2 => GetU16<Volt>(52, Volt.Deci);
        public Ampere IInverterGridL2 => GetU16<Ampere>(54, Ampere.Deci);
        public Frequency FInverterGridL2 => GetU16<Frequency>(56, Frequency.Centi);
        public Watt PInverterGridL2 => GetS32<Watt>(58, Watt.Unit);
        public Volt VInverterGridL3 => GetU16<Volt>(62, Volt.Deci);
        public Ampere IInverterGridL3 => GetU16<Ampere>(64, Ampere.Deci);
        public Frequency FInverterGridL3 => GetU16<Frequency>(66, Frequency.Centi);
        public Watt PInverterGridL3 => GetS32<Watt>(68, Watt.Unit);
        public GridMode GridMode => (GridMode)(byte)GetU16(72);
        public Watt InverterActivePower => GetS32<Watt>(74, Watt.Unit);
        public Watt GridActivePower => GetS32<Watt>(78, Watt.Unit);
        public VoltAmpsReactive InverterReactivePower => GetS32<VoltAmpsReactive>(82, VoltAmpsReactive.Unit);
        public VoltAmps InverterApparentPower => GetS32<VoltAmps>(86, VoltAmps.Unit);
        public Volt BackUpVloadL1 => GetU16<Volt>(90, Volt.Deci);
        public Ampere BackUpIloadL1 => GetU16<Ampere>(92, Ampere.Deci);
        public Frequency BackUpFloadL1 => GetU16<Frequency>(94, Frequency.Centi);
        public LoadMode BackUpLoadModeL1 => (LoadMode)(byte)GetU16(96);
        public Watt BackUpPloadL1 => GetS32<Watt>(98, Watt.Unit);
        public Volt BackUpVloadL2 => GetU16<Volt>(102, Volt.Deci);
        public Ampere BackUpIloadL2 => GetU16<Ampere>(104, Ampere.Deci);
        public Frequency BackUpFloadL2 => GetU16<Frequency>(106, Frequency.Centi);
        public LoadMode BackUpLoadModeL2 => (LoadMode)(byte)GetU16(108);
        public Watt BackUpPloadL2 => GetS32<Watt>(110, Watt.Unit);
        public Volt BackUpVloadL3 => GetU16<Volt>(114, Volt.Deci);
        public Ampere BackUpIloadL3 => GetU16<Ampere>(116, Ampere.Deci);
        public Frequency BackUpFloadL3 => GetU16<Frequency>(118, Frequency.Centi);
        public LoadMode BackUpLoadModeL3 => (LoadMode)(byte)GetU16(120);
        public Watt BackUpPloadL3 => GetS32<Watt>(122, Watt.Unit);
        public Watt PloadL1 => GetS32<Watt>(126, Watt.Unit);
        public Watt PloadL2 => GetS32<Watt>(130, Watt.Unit);
        public Watt PloadL3 => GetS32<Watt>(134, Watt.Unit);
        public Watt BackUpLoadPower => GetS32<Watt>(138, Watt.Unit);
        public Watt TotalLoadPower => GetS32<Watt>(142, Watt.Unit);
        public decimal UPSLoadPercent => GetU16(146) * (0.1M / 100);
        public Celsius InternalTemperature => GetS16<Celsius>(148, Celsius.Deci);
        public Celsius ModuleTemperature => GetS16<Celsius>(150, Celsius.Deci);
        public Celsius HeatSinkTemperature => GetS16<Celsius>(152, Celsius.Deci);
        public Volt BUSVoltage => GetU16<Volt>(156, Volt.Deci);
        public Volt NBUSVoltage => GetU16<Volt>(158, Volt.Deci);
        public Volt Vbattery => GetU16<Volt>(160, Volt.Deci);
        public Ampere Ibattery => GetS16<Ampere>(162, Ampere.Deci);
        public Watt Pbattery => GetS32<Watt>(164, Watt.Unit);
        public BattMode BatteryMode => (BattMode)(byte)GetU16(168);
        public ushort InverterWarningCode => GetU16(170);
        public Country SafetyCountry => (Country)(byte)GetU16(172);
        public InverterETWorkMode WorkMode => (InverterETWorkMode)(byte)GetU16(174);
        public InverterWorkMode Reserved0x8974 => (InverterWorkMode)(byte)GetU16(176);
        public InverterErrorMode ErrorMessage => (InverterErrorMode)GetU32(178);
        public WattHour EPVTotal => GetU32<WattHour>(182, (0.1M) * WattHour.Kilo);
        public WattHour EPVDay => GetU32<WattHour>(186, (0.1M) * WattHour.Kilo);
        public WattHour Reserved0x897B => GetU32<WattHour>(190, (0.1M) * WattHour.Kilo);
        public TimeSpan HTotal => GetU32(194, TimeSpan.FromHours(1));
        public WattHour EDaySell => GetU16<WattHour>(198, (0.1M) * WattHour.Kilo);
        public WattHour Reserved0x8980 => GetU32<WattHour>(200, (0.1M) * WattHour.Kilo);
        public WattHour EDayBuy => GetU16<WattHour>(204, (0.1M) * WattHour.Kilo);
        public WattHour ETotalLoad => GetU32<WattHour>(206, (0.1M) * WattHour.Kilo);
        public WattHour ELoadDay => GetU16<WattHour>(210, (0.1M) * WattHour.Kilo);
        public WattHour EBatteryCharge => GetU32<WattHour>(212, (0.1M) * WattHour.Kilo);
        public WattHour EChargeDay => GetU16<WattHour>(216, (0.1M) * WattHour.Kilo);
        public WattHour EBatteryDischarge => GetU32<WattHour>(218, (0.1M) * WattHour.Kilo);
        public WattHour EDischargeDay => GetU16<WattHour>(222, (0.1M) * WattHour.Kilo);
        public ushort BattStrings => GetU16(224);
        public CPLDWarningCode CPLDWarningCode => (CPLDWarningCode)GetU16(226);
        public bool Reserved0x898E => GetBool<int>(GetU16(228), 1, 0, false);
        public DerateFlag Reserved0x898F => (DerateFlag)GetU16(230);
        public ushort Reserved0x8990 => GetU16(232);
        public Watt Reserved0x8991 => GetS16<Watt>(234, Watt.Unit);
        public DiagStatus DiagStatusH => (DiagStatus)GetU32(236);
        public DiagStatus DiagStatusL => (DiagStatus)GetU32(240);
    }
}
