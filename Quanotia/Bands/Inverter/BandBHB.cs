namespace Quanotia.Bands.Inverter
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Reflection;
    using Quanotia.Contracts.Telemetry;
    using Quanotia.Units;

    #pragma warning disable CA1062
    #pragma warning disable CA1721

    /// <summary>
    /// Inverter telemetry parameters.
    ///
    /// This band contains information about how to communicate with the physical inverter.
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandBHB : DataBackedBand
    {
        public BandBHB()
            : base(BandForge.GetMetadataFor<BandBHB>(), false)
        {
        }

        public BandBHB(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandBHB>())
        {
        }

        public BandBHB(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandBHB>())
        {
        }

	   /// <summary>
        /// The real time clock of the inverter
        /// </summary>
        public DateTime RTCTime => GetDateTime(0);

        /// <summary>
        /// Input voltage DC bus of String 1
        /// </summary>
        public Volt Vpv1 => GetU16<Volt>(6, Volt.Deci);

        /// <summary>
        /// Input current DC bus of String 1
        /// </summary>
        public Ampere Ipv1 => GetU16<Ampere>(8, Ampere.Deci);

        /// <summary>
        /// Input power DC bus of String 1
        /// </summary>
        public Watt Ppv1 => GetU32<Watt>(10, Watt.Unit);

        /// <summary>
        /// Input voltage DC bus of String 2
        /// </summary>
        public Volt Vpv2 => GetU16<Volt>(14, Volt.Deci);

        /// <summary>
        /// Input current DC bus of String 2
        /// </summary>
        public Ampere Ipv2 => GetU16<Ampere>(16, Ampere.Deci);

        /// <summary>
        /// Input power DC bus of String 2
        /// </summary>
        public Watt Ppv2 => GetU32<Watt>(18, Watt.Unit);

        /// <summary>
        /// Input voltage DC bus of String 3
        /// </summary>
        public Volt Vpv3 => GetU16<Volt>(22, Volt.Deci);

        /// <summary>
        /// Input current DC bus of String 3
        /// </summary>
        public Ampere Ipv3 => GetU16<Ampere>(24, Ampere.Deci);

        /// <summary>
        /// Input power DC bus of String 3
        /// </summary>
        public Watt Ppv3 => GetU32<Watt>(26, Watt.Unit);

        /// <summary>
        /// Input voltage DC bus of String 4
        /// </summary>
        public Volt Vpv4 => GetU16<Volt>(30, Volt.Deci);

        /// <summary>
        /// Input current DC bus of String 4
        /// </summary>
        public Ampere Ipv4 => GetU16<Ampere>(32, Ampere.Deci);

        /// <summary>
        /// Input power DC bus of String 4
        /// </summary>
        public Watt Ppv4 => GetU32<Watt>(34, Watt.Unit);

        public PvMode PV1Mode => (PvMode)(byte)GetMaskedU32(38, 3, 0);

        public PvMode PV2Mode => (PvMode)(byte)GetMaskedU32(38, 768, 8);

        public PvMode PV3Mode => (PvMode)(byte)GetMaskedU32(38, 196608, 16);

        public PvMode PV4Mode => (PvMode)(byte)GetMaskedU32(38, 50331648, 24);

        /// <summary>
        /// Grid voltage of L1 phase
        /// </summary>
        public Volt VgridL1 => GetU16<Volt>(42, Volt.Deci);

        /// <summary>
        /// Grid voltage of L1 phase
        /// </summary>
        public Volt? VgridL1Nullable => GetU16Nullable<Volt>(42, Volt.Deci, 65535);

        /// <summary>
        /// Grid current of L1 phase
        /// </summary>
        public Ampere IgridL1 => GetU16<Ampere>(44, Ampere.Deci);

        /// <summary>
        /// Grid current of L1 phase
        /// </summary>
        public Ampere? IgridL1Nullable => GetU16Nullable<Ampere>(44, Ampere.Deci, 65535);

        /// <summary>
        /// Grid frequency of L1 phase
        /// </summary>
        public Frequency FgridL1 => GetU16<Frequency>(46, Frequency.Centi);

        /// <summary>
        /// Grid frequency of L1 phase
        /// </summary>
        public Frequency? FgridL1Nullable => GetU16Nullable<Frequency>(46, Frequency.Centi, 65535);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8934 => GetU16(48);

        /// <summary>
        /// Grid power of L1 phase
        /// </summary>
        public Watt PgridL1 => GetS16<Watt>(50, Watt.Unit);

        /// <summary>
        /// Grid power of L1 phase
        /// </summary>
        public Watt? PgridL1Nullable => GetS16Nullable<Watt>(50, Watt.Unit, (short)-1);

        /// <summary>
        /// Grid voltage of L2 phase
        /// </summary>
        public Volt VgridL2 => GetU16<Volt>(52, Volt.Deci);

        /// <summary>
        /// Grid voltage of L2 phase
        /// </summary>
        public Volt? VgridL2Nullable => GetU16Nullable<Volt>(52, Volt.Deci, 65535);

        /// <summary>
        /// Grid current of L2 phase
        /// </summary>
        public Ampere IgridL2 => GetU16<Ampere>(54, Ampere.Deci);

        /// <summary>
        /// Grid current of L2 phase
        /// </summary>
        public Ampere? IgridL2Nullable => GetU16Nullable<Ampere>(54, Ampere.Deci, 65535);

        /// <summary>
        /// Grid frequency of L2 phase
        /// </summary>
        public Frequency FgridL2 => GetU16<Frequency>(56, Frequency.Centi);

        /// <summary>
        /// Grid frequency of L2 phase
        /// </summary>
        public Frequency? FgridL2Nullable => GetU16Nullable<Frequency>(56, Frequency.Centi, 65535);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8939 => GetU16(58);

        /// <summary>
        /// Grid power of L2 phase
        /// </summary>
        public Watt PgridL2 => GetS16<Watt>(60, Watt.Unit);

        /// <summary>
        /// Grid power of L2 phase
        /// </summary>
        public Watt? PgridL2Nullable => GetS16Nullable<Watt>(60, Watt.Unit, (short)-1);

        /// <summary>
        /// Grid voltage of L3 phase
        /// </summary>
        public Volt VgridL3 => GetU16<Volt>(62, Volt.Deci);

        /// <summary>
        /// Grid voltage of L3 phase
        /// </summary>
        public Volt? VgridL3Nullable => GetU16Nullable<Volt>(62, Volt.Deci, 65535);

        /// <summary>
        /// Grid current of L3 phase
        /// </summary>
        public Ampere IgridL3 => GetU16<Ampere>(64, Ampere.Deci);

        /// <summary>
        /// Grid current of L3 phase
        /// </summary>
        public Ampere? IgridL3Nullable => GetU16Nullable<Ampere>(64, Ampere.Deci, 65535);

        /// <summary>
        /// Grid frequency of L3 phase
        /// </summary>
        public Frequency FgridL3 => GetU16<Frequency>(66, Frequency.Centi);

        /// <summary>
        /// Grid frequency of L3 phase
        /// </summary>
        public Frequency? FgridL3Nullable => GetU16Nullable<Frequency>(66, Frequency.Centi, 65535);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x893E => GetU16(68);

        /// <summary>
        /// Grid power of L3 phase
        /// </summary>
        public Watt PgridL3 => GetS16<Watt>(70, Watt.Unit);

        /// <summary>
        /// Grid power of L3 phase
        /// </summary>
        public Watt? PgridL3Nullable => GetS16Nullable<Watt>(70, Watt.Unit, (short)-1);

        /// <summary>
        /// Grid operation mode
        /// </summary>
        public GridMode GridMode => (GridMode)(byte)GetU16(72);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8941 => GetU16(74);

        /// <summary>
        /// Total active output power of the inverter
        /// </summary>
        public Watt TotalINVPower => GetS16<Watt>(76, Watt.Unit);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8943 => GetU16(78);

        /// <summary>
        /// Inverter output p-active power
        /// </summary>
        public Watt ACActivePower => GetS16<Watt>(80, Watt.Unit);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8945 => GetU16(82);

        /// <summary>
        /// Inverter output q-reactive power
        /// </summary>
        public VoltAmpsReactive ACReactivePower => GetS16<VoltAmpsReactive>(84, VoltAmpsReactive.Unit);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8947 => GetU16(86);

        /// <summary>
        /// Inverter output s-apparent power
        /// </summary>
        public VoltAmps ACApparentPower => GetS16<VoltAmps>(88, VoltAmps.Unit);

        /// <summary>
        /// Backup voltage of L1 phase
        /// </summary>
        public Volt BackUpVloadL1 => GetU16<Volt>(90, Volt.Deci);

        /// <summary>
        /// Backup voltage of L1 phase
        /// </summary>
        public Volt? BackUpVloadL1Nullable => GetU16Nullable<Volt>(90, Volt.Deci, 65535);

        /// <summary>
        /// Backup current of L1 phase
        /// </summary>
        public Ampere BackUpIloadL1 => GetU16<Ampere>(92, Ampere.Deci);

        /// <summary>
        /// Backup current of L1 phase
        /// </summary>
        public Ampere? BackUpIloadL1Nullable => GetU16Nullable<Ampere>(92, Ampere.Deci, 65535);

        /// <summary>
        /// Backup frequency of L1 phase
        /// </summary>
        public Frequency BackUpFloadL1 => GetU16<Frequency>(94, Frequency.Centi);

        /// <summary>
        /// Backup frequency of L1 phase
        /// </summary>
        public Frequency? BackUpFloadL1Nullable => GetU16Nullable<Frequency>(94, Frequency.Centi, 65535);

        /// <summary>
        /// Backup L1 phase load mode
        /// </summary>
        public LoadMode BackUpLoadModeL1 => (LoadMode)(byte)GetU16(96);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x894D => GetU16(98);

        /// <summary>
        /// Backup active power of L1 phase
        /// </summary>
        public Watt BackUpPloadL1 => GetS16<Watt>(100, Watt.Unit);

        /// <summary>
        /// Backup active power of L1 phase
        /// </summary>
        public Watt? BackUpPloadL1Nullable => GetS16Nullable<Watt>(100, Watt.Unit, (short)-1);

        /// <summary>
        /// Backup voltage of L2 phase
        /// </summary>
        public Volt BackUpVloadL2 => GetU16<Volt>(102, Volt.Deci);

        /// <summary>
        /// Backup voltage of L2 phase
        /// </summary>
        public Volt? BackUpVloadL2Nullable => GetU16Nullable<Volt>(102, Volt.Deci, 65535);

        /// <summary>
        /// Backup current of L2 phase
        /// </summary>
        public Ampere BackUpIloadL2 => GetU16<Ampere>(104, Ampere.Deci);

        /// <summary>
        /// Backup current of L2 phase
        /// </summary>
        public Ampere? BackUpIloadL2Nullable => GetU16Nullable<Ampere>(104, Ampere.Deci, 65535);

        /// <summary>
        /// Backup frequency of L2 phase
        /// </summary>
        public Frequency BackUpFloadL2 => GetU16<Frequency>(106, Frequency.Centi);

        /// <summary>
        /// Backup frequency of L2 phase
        /// </summary>
        public Frequency? BackUpFloadL2Nullable => GetU16Nullable<Frequency>(106, Frequency.Centi, 65535);

        /// <summary>
        /// Backup L2 phase load mode
        /// </summary>
        public LoadMode BackUpLoadModeL2 => (LoadMode)(byte)GetU16(108);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8953 => GetU16(110);

        /// <summary>
        /// Backup active power of L2 phase
        /// </summary>
        public Watt BackUpPloadL2 => GetS16<Watt>(112, Watt.Unit);

        /// <summary>
        /// Backup active power of L2 phase
        /// </summary>
        public Watt? BackUpPloadL2Nullable => GetS16Nullable<Watt>(112, Watt.Unit, (short)-1);

        /// <summary>
        /// Backup voltage of L3 phase
        /// </summary>
        public Volt BackUpVloadL3 => GetU16<Volt>(114, Volt.Deci);

        /// <summary>
        /// Backup voltage of L3 phase
        /// </summary>
        public Volt? BackUpVloadL3Nullable => GetU16Nullable<Volt>(114, Volt.Deci, 65535);

        /// <summary>
        /// Backup current of L3 phase
        /// </summary>
        public Ampere BackUpIloadL3 => GetU16<Ampere>(116, Ampere.Deci);

        /// <summary>
        /// Backup current of L3 phase
        /// </summary>
        public Ampere? BackUpIloadL3Nullable => GetU16Nullable<Ampere>(116, Ampere.Deci, 65535);

        /// <summary>
        /// Backup frequency of L3 phase
        /// </summary>
        public Frequency BackUpFloadL3 => GetU16<Frequency>(118, Frequency.Centi);

        /// <summary>
        /// Backup frequency of L3 phase
        /// </summary>
        public Frequency? BackUpFloadL3Nullable => GetU16Nullable<Frequency>(118, Frequency.Centi, 65535);

        /// <summary>
        /// Backup L3 phase load mode
        /// </summary>
        public LoadMode BackUpLoadModeL3 => (LoadMode)(byte)GetU16(120);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8959 => GetU16(122);

        /// <summary>
        /// Backup active power of L3 phase
        /// </summary>
        public Watt BackUpPloadL3 => GetS16<Watt>(124, Watt.Unit);

        /// <summary>
        /// Backup active power of L3 phase
        /// </summary>
        public Watt? BackUpPloadL3Nullable => GetS16Nullable<Watt>(124, Watt.Unit, (short)-1);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x895B => GetU16(126);

        /// <summary>
        /// Load active power of L1 phase
        /// </summary>
        public Watt PloadL1 => GetS16<Watt>(128, Watt.Unit);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x895D => GetU16(130);

        /// <summary>
        /// Load active power of L2 phase
        /// </summary>
        public Watt PloadL2 => GetS16<Watt>(132, Watt.Unit);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x895F => GetU16(134);

        /// <summary>
        /// Load active power of L3 phase
        /// </summary>
        public Watt PloadL3 => GetS16<Watt>(136, Watt.Unit);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8961 => GetU16(138);

        /// <summary>
        /// Backup load active power
        /// </summary>
        public Watt BackUpLoadPower => GetU16<Watt>(140, Watt.Unit);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x8963 => GetU16(142);

        /// <summary>
        /// Total load active power
        /// </summary>
        public Watt TotalLoad => GetS16<Watt>(144, Watt.Unit);

        /// <summary>
        /// UPS Load Percentage
        /// </summary>
        public decimal UPSLoadPercent => 0.01M * GetU16(146);

        /// <summary>
        /// Inverter temperature
        /// </summary>
        public Celsius Temperature => GetS16<Celsius>(148, Celsius.Deci);

        /// <summary>
        /// Module temperature
        /// </summary>
        public Celsius ModuleTemperature => GetS16<Celsius>(150, Celsius.Deci);

        /// <summary>
        /// Radiator 1 Temperature
        /// </summary>
        public Celsius RadiatorTemperature => GetS16<Celsius>(152, Celsius.Deci);

        /// <summary>
        /// bus voltage
        /// </summary>
        public Volt BUSVoltage => GetU16<Volt>(156, Volt.Deci);

        /// <summary>
        /// n bus voltage
        /// </summary>
        public Volt NBUSVoltage => GetU16<Volt>(158, Volt.Deci);

        /// <summary>
        /// battery voltage
        /// </summary>
        public Volt Vbattery => GetU16<Volt>(160, Volt.Deci);

        /// <summary>
        /// Battery current
        /// </summary>
        public Ampere Ibattery => GetS16<Ampere>(162, Ampere.Deci);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved0x896E => GetU16(164);

        /// <summary>
        /// Battery power
        /// </summary>
        public Watt Pbattery => GetS16<Watt>(166, Watt.Unit);

        /// <summary>
        /// Battery mode
        /// </summary>
        public BattMode BatteryMode => (BattMode)(byte)GetU16(168);

        /// <summary>
        /// (Warning code)
        /// </summary>
        public InverterWarningCode InverterWarningCode => (InverterWarningCode)GetU16(170);

        /// <summary>
        /// Safety Country
        /// </summary>
        public Country SafetyCountry => (Country)(byte)GetU16(172);

        /// <summary>
        /// ET work mode
        /// </summary>
        public InverterETWorkMode WorkMode => (InverterETWorkMode)(byte)GetU16(174);

        /// <summary>
        /// 20000-60000ET机器工作模式
        /// </summary>
        public InverterWorkMode OperationMode => (InverterWorkMode)(byte)GetU16(176);

        /// <summary>
        /// (Error message)
        /// </summary>
        public InverterErrorMode ErrorMessage => (InverterErrorMode)GetU32(178);

        /// <summary>
        /// Total output power of the inverter
        /// </summary>
        public WattHour EPVTotal => GetU32<WattHour>(182, 0.1M * WattHour.Kilo);

        /// <summary>
        /// Power generated today
        /// </summary>
        public WattHour EPVDay => GetU32<WattHour>(186, 0.1M * WattHour.Kilo);

        /// <summary>
        /// AC energy,export to grid!low 32 bit of total grid sell
        /// </summary>
        public WattHour INTETotalSell => GetU32<WattHour>(190, 0.1M * WattHour.Kilo);

        /// <summary>
        /// inverter working time
        /// </summary>
        public TimeSpan HTotal => GetU32(194, TimeSpan.FromHours(1));

        /// <summary>
        /// AC energy,export to grid today
        /// </summary>
        public WattHour EDaySell => GetU16<WattHour>(198, 0.1M * WattHour.Kilo);

        /// <summary>
        /// AC energy,import from grid!low 32 bit of total gird bought
        /// </summary>
        public WattHour INTETotalBuy => GetU32<WattHour>(200, 0.1M * WattHour.Kilo);

        /// <summary>
        /// AC energy, import from grid today
        /// </summary>
        public WattHour EDayBuy => GetU16<WattHour>(204, 0.1M * WattHour.Kilo);

        /// <summary>
        /// Total load energy
        /// </summary>
        public WattHour ETotalLoad => GetU32<WattHour>(206, 0.1M * WattHour.Kilo);

        /// <summary>
        /// Load energy of the day
        /// </summary>
        public WattHour ELoadDay => GetU16<WattHour>(210, 0.1M * WattHour.Kilo);

        /// <summary>
        /// Battery charging energy
        /// </summary>
        public WattHour EBatteryCharge => GetU32<WattHour>(212, 0.1M * WattHour.Kilo);

        /// <summary>
        /// Charge energy today
        /// </summary>
        public WattHour EChargeDay => GetU16<WattHour>(216, 0.1M * WattHour.Kilo);

        /// <summary>
        /// Battery discharge energy
        /// </summary>
        public WattHour EBatteryDischarge => GetU32<WattHour>(218, 0.1M * WattHour.Kilo);

        /// <summary>
        /// Discharge energy of the day
        /// </summary>
        public WattHour EDischargeDay => GetU16<WattHour>(222, 0.1M * WattHour.Kilo);

        /// <summary>
        /// BMS series number
        /// </summary>
        public ushort BattStrings => GetU16(224);

        /// <summary>
        /// CPLD error code
        /// </summary>
        public CPLDWarningCode CPLDWarningCode => (CPLDWarningCode)GetU16(226);

        /// <summary>
        /// Charge reverse protection priority
        /// </summary>
        public bool ChargerControlFlag => GetBool<int>(GetU16(228), 1, 0, false);

        /// <summary>
        /// Inverter derating
        /// </summary>
        public DerateFlag DerateFlag => (DerateFlag)GetU16(230);

        /// <summary>
        /// (reserved)
        /// </summary>
        public ushort Reserved => GetU16(232);

        /// <summary>
        /// Derating point
        /// </summary>
        public Watt DerateFrozenPower => GetS16<Watt>(234, Watt.Unit);

        /// <summary>
        /// DiagStatusH: Diag status high word
        /// </summary>
        public DiagStatus DiagStatusH => (DiagStatus)GetU32(236);

        /// <summary>
        /// DiagStatusL: Diag status low word
        /// </summary>
        public DiagStatus DiagStatusL => (DiagStatus)GetU32(240);

	}
}
