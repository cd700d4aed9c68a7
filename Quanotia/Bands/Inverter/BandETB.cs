using System;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Inverter
{
    using Quanotia.Units;
    using Quanotia.Contracts.Telemetry;
    
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETB: DataBackedBand
    {
        /// <summary>
        /// Respond with a "band", useful as a template for new implementation
        /// </summary>
        public BandETB() : base(BandForge.GetMetadataFor<BandETB>(), false)
        {
            
        }

        /// <summary>
        /// Decode an existing set of data in the form of a byte array
        /// </summary>
        /// <param name="bytes"></param>
        public BandETB(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETB>())
        {
            
        }

        /// <summary>
        /// Decode an existing set of data in the form of a base64 encoded string
        /// </summary>
        /// <param name="encodedBytes"></param>
        public BandETB(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETB>())
        {
            
        }

        public DateTime RTCTime => this.GetDateTime(0);

        public Volt Vpv1 => this.GetU16<Volt>(6, Volt.Deci);

        public Ampere Ipv1 => this.GetU16<Ampere>(8, Ampere.Deci);

        public Watt Ppv1 => this.GetU32<Watt>(10, Watt.Unit);

        public Volt Vpv2 => this.GetU16<Volt>(14, Volt.Deci);

        public Ampere Ipv2 => this.GetU16<Ampere>(16, Ampere.Deci);

        public Watt Ppv2 => this.GetU32<Watt>(18, Watt.Unit);

        public Volt Vpv3 => this.GetU16<Volt>(22, Volt.Deci);

        public Ampere Ipv3 => this.GetU16<Ampere>(24, Ampere.Deci);

        public Watt Ppv3 => this.GetU32<Watt>(26, Watt.Unit);

        public Volt Vpv4 => this.GetU16<Volt>(30, Volt.Deci);

        public Ampere Ipv4 => this.GetU16<Ampere>(32, Ampere.Deci);

        public Watt Ppv4 => this.GetU32<Watt>(34, Watt.Unit);

        public PvMode PV1Mode => (PvMode)(byte)GetMaskedU32(38, 0x3, 0);
        public PvMode PV2Mode => (PvMode)(byte)GetMaskedU32(38, 0x300, 8);
        public PvMode PV3Mode => (PvMode)(byte)GetMaskedU32(38, 0x30000, 16);
        public PvMode PV4Mode => (PvMode)(byte)GetMaskedU32(38, 0x3000000, 24);

        public Volt VgridL1 => this.GetU16<Volt>(42, Volt.Deci);

        public Volt? VgridL1Nullable => this.GetU16Nullable<Volt>(42, Volt.Deci, 65535);

        public Ampere IgridL1 => this.GetU16<Ampere>(44, Ampere.Deci);

        public Ampere? IgridL1Nullable => this.GetU16Nullable<Ampere>(44, Ampere.Deci, 65535);

        public Frequency FgridL1 => this.GetU16<Frequency>(46, Frequency.Centi);

        public Frequency? FgridL1Nullable => this.GetU16Nullable<Frequency>(46, Frequency.Centi, 65535);

        public ushort Reserved0x8934 => GetU16(48);

        public Watt PgridL1 => this.GetS16<Watt>(50, Watt.Unit);

        public Watt? PgridL1Nullable => this.GetS16Nullable<Watt>(50, Watt.Unit, -1);

        public Volt VgridL2 => this.GetU16<Volt>(52, Volt.Deci);

        public Volt? VgridL2Nullable => this.GetU16Nullable<Volt>(52, Volt.Deci, 65535);

        public Ampere IgridL2 => this.GetU16<Ampere>(54, Ampere.Deci);

        public Ampere? IgridL2Nullable => this.GetU16Nullable<Ampere>(54, Ampere.Deci, 65535);

        public Frequency FgridL2 => this.GetU16<Frequency>(56, Frequency.Centi);

        public Frequency? FgridL2Nullable => this.GetU16Nullable<Frequency>(56, Frequency.Centi, 65535);

        public ushort Reserved0x8939 => GetU16(58);

        public Watt PgridL2 => this.GetS16<Watt>(60, Watt.Unit);

        public Watt? PgridL2Nullable => this.GetS16Nullable<Watt>(60, Watt.Unit, -1);

        public Volt VgridL3 => this.GetU16<Volt>(62, Volt.Deci);

        public Volt? VgridL3Nullable => this.GetU16Nullable<Volt>(62, Volt.Deci, 65535);

        public Ampere IgridL3 => this.GetU16<Ampere>(64, Ampere.Deci);

        public Ampere? IgridL3Nullable => this.GetU16Nullable<Ampere>(64, Ampere.Deci, 65535);

        public Frequency FgridL3 => this.GetU16<Frequency>(66, Frequency.Centi);

        public Frequency? FgridL3Nullable => this.GetU16Nullable<Frequency>(66, Frequency.Centi, 65535);

        public ushort Reserved0x893E => GetU16(68);

        public Watt PgridL3 => this.GetS16<Watt>(70, Watt.Unit);

        public Watt? PgridL3Nullable => this.GetS16Nullable<Watt>(70, Watt.Unit, -1);

        public GridMode GridMode => (GridMode)(byte)GetU16(72);

        public ushort Reserved0x8941 => GetU16(74);

        public Watt TotalINVPower => this.GetS16<Watt>(76, Watt.Unit);

        public ushort Reserved0x8943 => GetU16(78);

        public Watt ACActivePower => this.GetS16<Watt>(80, Watt.Unit);

        public ushort Reserved0x8945 => GetU16(82);

        public VoltAmpsReactive ACReactivePower => this.GetS16<VoltAmpsReactive>(84, VoltAmpsReactive.Unit);

        public ushort Reserved0x8947 => GetU16(86);

        public VoltAmps ACApparentPower => this.GetS16<VoltAmps>(88, VoltAmps.Unit);

        public Volt BackUpVloadL1 => this.GetU16<Volt>(90, Volt.Deci);

        public Volt? BackUpVloadL1Nullable => this.GetU16Nullable<Volt>(90, Volt.Deci, 65535);

        public Ampere BackUpIloadL1 => this.GetU16<Ampere>(92, Ampere.Deci);

        public Ampere? BackUpIloadL1Nullable => this.GetU16Nullable<Ampere>(92, Ampere.Deci, 65535);

        public Frequency BackUpFloadL1 => this.GetU16<Frequency>(94, Frequency.Centi);

        public Frequency? BackUpFloadL1Nullable => this.GetU16Nullable<Frequency>(94, Frequency.Centi, 65535);

        public LoadMode BackUpLoadModeL1 => (LoadMode)(byte)GetU16(96);

        public ushort Reserved0x894D => GetU16(98);

        public Watt BackUpPloadL1 => this.GetS16<Watt>(100, Watt.Unit);

        public Watt? BackUpPloadL1Nullable => this.GetS16Nullable<Watt>(100, Watt.Unit, -1);

        public Volt BackUpVloadL2 => this.GetU16<Volt>(102, Volt.Deci);

        public Volt? BackUpVloadL2Nullable => this.GetU16Nullable<Volt>(102, Volt.Deci, 65535);

        public Ampere BackUpIloadL2 => this.GetU16<Ampere>(104, Ampere.Deci);

        public Ampere? BackUpIloadL2Nullable => this.GetU16Nullable<Ampere>(104, Ampere.Deci, 65535);

        public Frequency BackUpFloadL2 => this.GetU16<Frequency>(106, Frequency.Centi);

        public Frequency? BackUpFloadL2Nullable => this.GetU16Nullable<Frequency>(106, Frequency.Centi, 65535);

        public LoadMode BackUpLoadModeL2 => (LoadMode)(byte)GetU16(108);

        public ushort Reserved0x8953 => GetU16(110);

        public Watt BackUpPloadL2 => this.GetS16<Watt>(112, Watt.Unit);

        public Watt? BackUpPloadL2Nullable => this.GetS16Nullable<Watt>(112, Watt.Unit, -1);

        public Volt BackUpVloadL3 => this.GetU16<Volt>(114, Volt.Deci);

        public Volt? BackUpVloadL3Nullable => this.GetU16Nullable<Volt>(114, Volt.Deci, 65535);

        public Ampere BackUpIloadL3 => this.GetU16<Ampere>(116, Ampere.Deci);

        public Ampere? BackUpIloadL3Nullable => this.GetU16Nullable<Ampere>(116, Ampere.Deci, 65535);

        public Frequency BackUpFloadL3 => this.GetU16<Frequency>(118, Frequency.Centi);

        public Frequency? BackUpFloadL3Nullable => this.GetU16Nullable<Frequency>(118, Frequency.Centi, 65535);

        public LoadMode BackUpLoadModeL3 => (LoadMode)(byte)GetU16(120);

        public ushort Reserved0x8959 => GetU16(122);

        public Watt BackUpPloadL3 => this.GetS16<Watt>(124, Watt.Unit);

        public Watt? BackUpPloadL3Nullable => this.GetS16Nullable<Watt>(124, Watt.Unit, -1);

        public ushort Reserved0x895B => GetU16(126);

        public Watt PloadL1 => this.GetS16<Watt>(128, Watt.Unit);

        public ushort Reserved0x895D => GetU16(130);

        public Watt PloadL2 => this.GetS16<Watt>(132, Watt.Unit);

        public ushort Reserved0x895F => GetU16(134);

        public Watt PloadL3 => this.GetS16<Watt>(136, Watt.Unit);

        public ushort Reserved0x8961 => GetU16(138);

        public Watt BackUpLoadPower => this.GetU16<Watt>(140, Watt.Unit);

        public ushort Reserved0x8963 => GetU16(142);

        public Watt TotalLoad => this.GetS16<Watt>(144, Watt.Unit);

        public decimal UPSLoadPercent => GetU16(146) * 0.01M;

        public Celsius Temperature => this.GetS16<Celsius>(148, Celsius.Deci);

        public Celsius ModuleTemperature => this.GetS16<Celsius>(150, Celsius.Deci);

        public Celsius RadiatorTemperature => this.GetS16<Celsius>(152, Celsius.Deci);

        public Volt BUSVoltage => this.GetU16<Volt>(156, Volt.Deci);

        public Volt NBUSVoltage => this.GetU16<Volt>(158, Volt.Deci);

        public Volt Vbattery => this.GetU16<Volt>(160, Volt.Deci);

        public Ampere Ibattery => this.GetS16<Ampere>(162, Ampere.Deci);

        public ushort Reserved0x896E => GetU16(164);

        public Watt Pbattery => this.GetS16<Watt>(166, Watt.Unit);

        public BattMode BatteryMode => (BattMode)(byte)GetU16(168);

        public InverterWarningCode InverterWarningCode => (InverterWarningCode)GetU16(170);

        public Country SafetyCountry => (Country)(byte)GetU16(172);

        public InverterETWorkMode WorkMode => (InverterETWorkMode)(byte)GetU16(174);

        public InverterWorkMode OperationMode => (InverterWorkMode)(byte)GetU16(176);

        public InverterErrorMode ErrorMessage => (InverterErrorMode)GetU32(178);

        public WattHour EPVTotal => this.GetU32<WattHour>(182, 0.1M * WattHour.Kilo);

        public WattHour EPVDay => this.GetU32<WattHour>(186, 0.1M * WattHour.Kilo);

        public WattHour INTETotalSell => this.GetU32<WattHour>(190, 0.1M * WattHour.Kilo);

        public TimeSpan HTotal => GetU32(194, TimeSpan.FromHours(1));

        public WattHour EDaySell => this.GetU16<WattHour>(198, 0.1M * WattHour.Kilo);

        public WattHour INTETotalBuy => this.GetU32<WattHour>(200, 0.1M * WattHour.Kilo);

        public WattHour EDayBuy => this.GetU16<WattHour>(204, 0.1M * WattHour.Kilo);

        public WattHour ETotalLoad => this.GetU32<WattHour>(206, 0.1M * WattHour.Kilo);

        public WattHour ELoadDay => this.GetU16<WattHour>(210, 0.1M * WattHour.Kilo);

        public WattHour EBatteryCharge => this.GetU32<WattHour>(212, 0.1M * WattHour.Kilo);

        public WattHour EChargeDay => this.GetU16<WattHour>(216, 0.1M * WattHour.Kilo);

        public WattHour EBatteryDischarge => this.GetU32<WattHour>(218, 0.1M * WattHour.Kilo);

        public WattHour EDischargeDay => this.GetU16<WattHour>(222, 0.1M * WattHour.Kilo);

        public ushort BattStrings => GetU16(224);

        public CPLDWarningCode CPLDWarningCode => (CPLDWarningCode)GetU16(226);

        public bool ChargerControlFlag => GetBool(GetU16(228), 1, 0, false);

        public DerateFlag DerateFlag => (DerateFlag)GetU16(230);

        public ushort Reserved => GetU16(232);

        public Watt DerateFrozenPower => this.GetS16<Watt>(234, Watt.Unit);

        public DiagStatus DiagStatusH => (DiagStatus)GetU32(236);

        public DiagStatus DiagStatusL => (DiagStatus)GetU32(240);
    }
}
