using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

#pragma warning disable 1591

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    ///     <para>Communication Information Meter Electricity	Band Size: 120</para>
    ///     <para>
    ///         This is a generated class based on its Band specification in a JSON csv findable as
    ///         InverterV19As4791.IECBandEt
    ///     </para>
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETC19 : DataBackedBand, IBandETC, IBand
    {
        public BandETC19() : base(BandForge.GetMetadataFor<BandETC19>())
        {
        }

        public BandETC19(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETC19>())
        {
        }

        public BandETC19(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETC19>())
        {
        }

        public UInt16 CommunicationsMode => GetU16(0);
        public UInt16 RSSI => GetU16(2);
        public UInt16 ManufacturerCode => GetU16(4);

        public MeterConnectStatus MeterConnectStatusL1 => (MeterConnectStatus)GetMaskedU16(6, 0x3, 0);
        public MeterConnectStatus MeterConnectStatusL2 => (MeterConnectStatus)GetMaskedU16(6, 0x30, 4);
        public MeterConnectStatus MeterConnectStatusL3 => (MeterConnectStatus)GetMaskedU16(6, 0x300, 8);


        public bool MeterStatus => GetBool(GetU16(8), 1, 0);

        public Watt MTActivePowerL1Unused => GetS16<Watt>(10, Watt.Unit);
        public Watt MTActivePowerL2Unused => GetS16<Watt>(12, Watt.Unit);
        public Watt MTActivePowerL3Unused => GetS16<Watt>(14, Watt.Unit);
        public Watt MTTotalActivePowerUnused => GetS16<Watt>(16, Watt.Unit);

        public VoltAmpsReactive MTTotalReactivePowerUnused => GetU16<VoltAmpsReactive>(18, VoltAmpsReactive.Unit);

        public decimal PhaseL1PowerFactor => GetS16(20) * 0.001M;
        public decimal PhaseL2PowerFactor => GetS16(22) * 0.001M;
        public decimal PhaseL3PowerFactor => GetS16(24) * 0.001M;
        public decimal TotalPowerfactor => GetS16(26) * 0.001M;

        public Frequency Frequency => GetU16<Frequency>(28, Frequency.Centi);
        public WattHour ETotalSell => GetFloat<WattHour>(30, WattHour.Unit);
        public WattHour ETotalBuy => GetFloat<WattHour>(34, WattHour.Unit);
        public Watt MTActivePowerL1 => GetS32<Watt>(38, Watt.Unit);
        public Watt MTActivePowerL2 => GetS32<Watt>(42, Watt.Unit);
        public Watt MTActivePowerL3 => GetS32<Watt>(46, Watt.Unit);
        public Watt MTTotalActivePower => GetS32<Watt>(50, Watt.Unit);
        public VoltAmpsReactive MTReactivePowerL1 => GetS32<VoltAmpsReactive>(54, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MTReactivePowerL2 => GetS32<VoltAmpsReactive>(58, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MTReactivePowerL3 => GetS32<VoltAmpsReactive>(62, VoltAmpsReactive.Unit);
        public VoltAmpsReactive MTTotalReactivePower => GetS32<VoltAmpsReactive>(66, VoltAmpsReactive.Unit);
        public VoltAmps MTApparentPowerL1 => GetS32<VoltAmps>(70, VoltAmps.Unit);
        public VoltAmps MTApparentPowerL2 => GetS32<VoltAmps>(74, VoltAmps.Unit);
        public VoltAmps MTApparentPowerL3 => GetS32<VoltAmps>(78, VoltAmps.Unit);
        public VoltAmps MTTotalApparentPower => GetS32<VoltAmps>(82, VoltAmps.Unit);

        public MeterType MeterType => (MeterType)GetU16(86);
        public UInt16 MeterSoftwareVersion => GetU16(88);


        public Watt MeterCT2Activepower => GetS32<Watt>(90, Watt.Unit);
        public UInt32 CT2ETotalSell => GetU32(94);
        public UInt32 CT2ETotalBuy => GetU32(98);

        public bool MeterCT2Status => GetBool(GetU16(102), 1, 0);


        public Volt MeterVoltageL1 => GetU16<Volt>(104, Volt.Deci);
        public Volt MeterVoltageL2 => GetU16<Volt>(106, Volt.Deci);
        public Volt MeterVoltageL3 => GetU16<Volt>(108, Volt.Deci);
        public Ampere MeterCurrentL1 => GetU16<Ampere>(110, Ampere.Deci);
        public Ampere MeterCurrentL2 => GetU16<Ampere>(112, Ampere.Deci);
        public Ampere MeterCurrentL3 => GetU16<Ampere>(114, Ampere.Deci);
    }
}
