namespace Quanotia.Bands.Batteries
{
    using System.CodeDom.Compiler;
    using NodaTime;
    using Quanotia.Contracts.Batteries;
    using Quanotia.Contracts.Batteries.QuanotiaHV;
    using Quanotia.Units;

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2AlarmParameterInfoRegister : DataBackedBand
    {
        public BandH2AlarmParameterInfoRegister()
            : base(BandForge.GetMetadataFor<BandH2AlarmParameterInfoRegister>(), false)
        {
        }

        public BandH2AlarmParameterInfoRegister(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandH2AlarmParameterInfoRegister>())
        {
        }

        public BandH2AlarmParameterInfoRegister(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandH2AlarmParameterInfoRegister>())
        {
        }


        public Volt SingleCellVoltageHighLevel1 { get => this.GetU16<Volt>(0, Volt.Milli); }

        public Volt SingleCellVoltageHighLevel2 { get => this.GetU16<Volt>(2, Volt.Milli); }

        public Volt SingleCellVoltageHighLevel3 { get => this.GetU16<Volt>(4, Volt.Milli); }

        public Volt SingleCellVoltageHighAlarmHysValue { get => this.GetU16<Volt>(6, Volt.Milli); }

        public Volt SingleCellVoltageLowLevel1 { get => this.GetU16<Volt>(8, Volt.Milli); }

        public Volt SingleCellVoltageLowLevel2 { get => this.GetU16<Volt>(10, Volt.Milli); }

        public Volt SingleCellVoltageLowLevel3 { get => this.GetU16<Volt>(12, Volt.Milli); }

        public Volt SingleCellVoltageLowAlarmHysValue { get => this.GetU16<Volt>(14, Volt.Milli); }

        public Volt ChargingSingleCellVoltageDevLevel1 { get => this.GetU16<Volt>(16, Volt.Milli); }

        public Volt ChargingSingleCellVoltageDevLevel2 { get => this.GetU16<Volt>(18, Volt.Milli); }

        public Volt ChargingSingleCellVoltageDevLevel3 { get => this.GetU16<Volt>(20, Volt.Milli); }

        public Volt ChargingSingleCellVoltageDevAlarmHysValue { get => this.GetU16<Volt>(22, Volt.Milli); }

        public Volt TotalVoltageHighLevel1 { get => this.GetU16<Volt>(24, Volt.Deci); }

        public Volt TotalVoltageHighLevel2 { get => this.GetU16<Volt>(26, Volt.Deci); }

        public Volt TotalVoltageHighLevel3 { get => this.GetU16<Volt>(28, Volt.Deci); }

        public Volt TotalVoltageHighAlarmHysValue { get => this.GetU16<Volt>(30, Volt.Deci); }

        public Volt TotalVoltageLowLevel1 { get => this.GetU16<Volt>(32, Volt.Deci); }

        public Volt TotalVoltageLowLevel2 { get => this.GetU16<Volt>(34, Volt.Deci); }

        public Volt TotalVoltageLowLevel3 { get => this.GetU16<Volt>(36, Volt.Deci); }

        public Volt TotalVoltageLowAlarmHysValue { get => this.GetU16<Volt>(38, Volt.Deci); }

        public Ampere DischargeCurrentHighLevel1 { get => this.GetU16<Ampere>(40, Ampere.Deci); }

        public Ampere DischargeCurrentHighLevel2 { get => this.GetU16<Ampere>(42, Ampere.Deci); }

        public Ampere DischargeCurrentHighLevel3 { get => this.GetU16<Ampere>(44, Ampere.Deci); }

        public Ampere DischargeCurrentHighAlarmHysValue { get => this.GetU16<Ampere>(46, Ampere.Deci); }

        public Ampere ChargingCurrentHighLevel1 { get => this.GetU16<Ampere>(48, Ampere.Deci); }

        public Ampere ChargingCurrentHighLevel2 { get => this.GetU16<Ampere>(50, Ampere.Deci); }

        public Ampere ChargingCurrentHighLevel3 { get => this.GetU16<Ampere>(52, Ampere.Deci); }

        public Ampere ChargingCurrentHighAlarmHysValue { get => this.GetU16<Ampere>(54, Ampere.Deci); }

        public ushort InsulationLowLevel1 { get => this.GetU16(56); }

        public ushort InsulationLowLevel2 { get => this.GetU16(58); }

        public ushort InsulationLowLevel3 { get => this.GetU16(60); }

        public ushort InsulationLowAlarmHysValue { get => this.GetU16(62); }

        public Celsius ChargingTemperatureHighLevel1 { get => this.GetU16<Celsius>(64, Celsius.Unit) - (Celsius)(40);}

        public Celsius ChargingTemperatureHighLevel2 { get => this.GetU16<Celsius>(66, Celsius.Unit) - (Celsius)(40);}

        public Celsius ChargingTemperatureHighLevel3 { get => this.GetU16<Celsius>(68, Celsius.Unit) - (Celsius)(40);}

        public Celsius ChargingTemperatureHighHysValue { get => this.GetU16<Celsius>(70, Celsius.Unit); }

        public Celsius ChargingTemperatureLowLevel1 { get => this.GetU16<Celsius>(72, Celsius.Unit) - (Celsius)(40);}

        public Celsius ChargingTemperatureLowLevel2 { get => this.GetU16<Celsius>(74, Celsius.Unit) - (Celsius)(40);}

        public Celsius ChargingTemperatureLowLevel3 { get => this.GetU16<Celsius>(76, Celsius.Unit) - (Celsius)(40);}

        public Celsius ChargingTemperatureLowHysValue { get => this.GetU16<Celsius>(78, Celsius.Unit); }

        public Celsius DischargeTemperatureHighLevel1 { get => this.GetU16<Celsius>(80, Celsius.Unit) - (Celsius)(40);}

        public Celsius DischargeTemperatureHighLevel2 { get => this.GetU16<Celsius>(82, Celsius.Unit) - (Celsius)(40);}

        public Celsius DischargeTemperatureHighLevel3 { get => this.GetU16<Celsius>(84, Celsius.Unit) - (Celsius)(40);}

        public Celsius DischargeTemperatureHighHysValue { get => this.GetU16<Celsius>(86, Celsius.Unit); }

        public Celsius DischargeTemperatureLowLevel1 { get => this.GetU16<Celsius>(88, Celsius.Unit) - (Celsius)(40);}

        public Celsius DischargeTemperatureLowLevel2 { get => this.GetU16<Celsius>(90, Celsius.Unit) - (Celsius)(40);}

        public Celsius DischargeTemperatureLowLevel3 { get => this.GetU16<Celsius>(92, Celsius.Unit) - (Celsius)(40);}

        public Celsius DischargeTemperatureLowHysValue { get => this.GetU16<Celsius>(94, Celsius.Unit); }

        public Celsius ChargingTemperatureDevLevel1 { get => this.GetU16<Celsius>(96, Celsius.Unit); }

        public Celsius ChargingTemperatureDevLevel2 { get => this.GetU16<Celsius>(98, Celsius.Unit); }

        public Celsius ChargingTemperatureDevLevel3 { get => this.GetU16<Celsius>(100, Celsius.Unit); }

        public Celsius ChargingTemperatureDevHysValue { get => this.GetU16<Celsius>(102, Celsius.Unit); }

        public decimal SOCLowLevel1 { get => this.GetU16(104) * (decimal)(0.001); }

        public decimal SOCLowLevel2 { get => this.GetU16(106) * (decimal)(0.001); }

        public decimal SOCLowLevel3 { get => this.GetU16(108) * (decimal)(0.001); }

        public decimal SOCLowHysValue { get => this.GetU16(110) * (decimal)(0.001); }

        public decimal SOCHighLevel1 { get => this.GetU16(112) * (decimal)(0.001); }

        public decimal SOCHighLevel2 { get => this.GetU16(114) * (decimal)(0.001); }

        public decimal SOCHighLevel3 { get => this.GetU16(116) * (decimal)(0.001); }

        public decimal SOCHighHysValue { get => this.GetU16(118) * (decimal)(0.001); }

        public Volt InterClusterVoltageDevLevel1 { get => this.GetU16<Volt>(120, Volt.Deci); }

        public Volt InterClusterVoltageDevLevel2 { get => this.GetU16<Volt>(122, Volt.Deci); }

        public Volt InterClusterVoltageDevLevel3 { get => this.GetU16<Volt>(124, Volt.Deci); }

        public Volt InterClusterVoltageDevHysValue { get => this.GetU16<Volt>(126, Volt.Deci); }

        public Volt DischargeSingleCellVoltageDevLevel1 { get => this.GetU16<Volt>(128, Volt.Milli); }

        public Volt DischargeSingleCellVoltageDevLevel2 { get => this.GetU16<Volt>(130, Volt.Milli); }

        public Volt DischargeSingleCellVoltageDevLevel3 { get => this.GetU16<Volt>(132, Volt.Milli); }

        public Volt DischargeSingleCellVoltageDevAlarmHysValue { get => this.GetU16<Volt>(134, Volt.Milli); }

        public Volt ModuleVoltageHighLevel1 { get => this.GetU16<Volt>(136, Volt.Deci); }

        public Volt ModuleVoltageHighLevel2 { get => this.GetU16<Volt>(138, Volt.Deci); }

        public Volt ModuleVoltageHighLevel3 { get => this.GetU16<Volt>(140, Volt.Deci); }

        public Volt ModuleVoltageHighAlarmHysValue { get => this.GetU16<Volt>(142, Volt.Deci); }

        public Volt ModuleVoltageLowLevel1 { get => this.GetU16<Volt>(144, Volt.Deci); }

        public Volt ModuleVoltageLowLevel2 { get => this.GetU16<Volt>(146, Volt.Deci); }

        public Volt ModuleVoltageLowLevel3 { get => this.GetU16<Volt>(148, Volt.Deci); }

        public Volt ModuleVoltageLowAlarmHysValue { get => this.GetU16<Volt>(150, Volt.Deci); }

        public Volt ChargingModuleVoltageDevLevel1 { get => this.GetU16<Volt>(152, Volt.Deci); }

        public Volt ChargingModuleVoltageDevLevel2 { get => this.GetU16<Volt>(154, Volt.Deci); }

        public Volt ChargingModuleVoltageDevLevel3 { get => this.GetU16<Volt>(156, Volt.Deci); }

        public Volt ChargingModuleVoltageDevAlarmHysValue { get => this.GetU16<Volt>(158, Volt.Deci); }

        public Volt DischargeModuleVoltageDevLevel1 { get => this.GetU16<Volt>(160, Volt.Deci); }

        public Volt DischargeModuleVoltageDevLevel2 { get => this.GetU16<Volt>(162, Volt.Deci); }

        public Volt DischargeModuleVoltageDevLevel3 { get => this.GetU16<Volt>(164, Volt.Deci); }

        public Volt DischargeModuleVoltageDevAlarmHysValue { get => this.GetU16<Volt>(166, Volt.Deci); }

        public Celsius DischargeTemperatureDevLevel1 { get => this.GetU16<Celsius>(168, Celsius.Unit); }

        public Celsius DischargeTemperatureDevLevel2 { get => this.GetU16<Celsius>(170, Celsius.Unit); }

        public Celsius DischargeTemperatureDevLevel3 { get => this.GetU16<Celsius>(172, Celsius.Unit); }

        public Celsius DischargeTemperatureDevHysValue { get => this.GetU16<Celsius>(174, Celsius.Unit); }

        public decimal SOELowLevel1 { get => this.GetU16(176) * (decimal)(0.001); }

        public decimal SOELowLevel2 { get => this.GetU16(178) * (decimal)(0.001); }

        public decimal SOELowLevel3 { get => this.GetU16(180) * (decimal)(0.001); }

        public decimal SOELowHysValue { get => this.GetU16(182) * (decimal)(0.001); }

        public decimal SOEHighLevel1 { get => this.GetU16(184) * (decimal)(0.001); }

        public decimal SOEHighLevel2 { get => this.GetU16(186) * (decimal)(0.001); }

        public decimal SOEHighLevel3 { get => this.GetU16(188) * (decimal)(0.001); }

        public decimal SOEHighHysValue { get => this.GetU16(190) * (decimal)(0.001); }

    }

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2BATClusterRegister : DataBackedBand
    {
        public BandH2BATClusterRegister()
            : base(BandForge.GetMetadataFor<BandH2BATClusterRegister>(), false)
        {
        }

        public BandH2BATClusterRegister(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandH2BATClusterRegister>())
        {
        }

        public BandH2BATClusterRegister(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandH2BATClusterRegister>())
        {
        }


        public Volt ClusterTotalVoltage { get => this.GetU16<Volt>(0, Volt.Deci); }

        public Ampere ClusterTotalCurrent { get => this.GetU16<Ampere>(2, Ampere.Deci) - (Ampere)(3200); }

        public decimal ClusterSOC { get => this.GetU16(4) * (decimal)(0.001);}

        public decimal ClusterSOH { get => this.GetU16(6) * (decimal)(0.001);}

        public ushort ClusterPositiveInsulationResistance { get => this.GetU16(8); }

        public ushort ClusterNegativeInsulationResistance { get => this.GetU16(10); }

        public ushort HighestCellVoltageBMUID { get => this.GetU16(12); }

        public ushort HighestCellVoltageModuleIndex { get => this.GetU16(14); }

        public Volt HighestCellVoltageValue { get => this.GetU16<Volt>(16, Volt.Milli); }

        public ushort LowestCellVoltageBMUID { get => this.GetU16(18); }

        public ushort LowestCellVoltageModuleIndex { get => this.GetU16(20); }

        public Volt LowestCellVoltageValue { get => this.GetU16<Volt>(22, Volt.Milli); }

        public ushort HighestCellTemperatureBMUID { get => this.GetU16(24); }

        public ushort HighestCellTemperatureModuleIndex { get => this.GetU16(26); }

        public Celsius HighestCellTemperatureValue { get => this.GetU16<Celsius>(28, Celsius.Unit) - (Celsius)(40); }

        public ushort LowestCellTemperatureBMUID { get => this.GetU16(30); }

        public ushort LowestCellTemperatureModuleIndex { get => this.GetU16(32); }

        public Celsius LowestCellTemperatureValue { get => this.GetU16<Celsius>(34, Celsius.Unit) - (Celsius)(40); }

        public Volt MaximumCellVoltageDelta { get => this.GetU16<Volt>(36, Volt.Milli); }

        public Volt AverageCellVoltage { get => this.GetU16<Volt>(38, Volt.Milli); }

        public Celsius MaximumTemperatureDelta { get => this.GetU16<Celsius>(40, Celsius.Unit); }

        public Celsius AverageTemperature { get => this.GetU16<Celsius>(42, Celsius.Unit) - (Celsius)(40); }

        public Ampere ChargeCurrentLimit { get => this.GetU16<Ampere>(44, Ampere.Deci); }

        public Ampere DischargeCurrentLimit { get => this.GetU16<Ampere>(46, Ampere.Deci); }

        public ushort ClusterChargeDischargeCycles { get => this.GetU16(48); }

        public WattHour ClusterSingleChargeEnergy { get => this.GetU16<WattHour>(50, WattHour.Hecto); }

        public WattHour ClusterSingleDischargeEnergy { get => this.GetU16<WattHour>(52, WattHour.Hecto); }

        public WattHour ClusterTotalChargedEnergy { get => this.GetU32<WattHour>(54, WattHour.Hecto); }

        public WattHour ClusterTotalDischargedEnergy { get => this.GetU32<WattHour>(58, WattHour.Hecto); }

        public decimal ClusterSOE { get => this.GetU16(62) * (decimal)(0.001);}

        public ushort MaximumModuleVoltageIndex { get => this.GetU16(64); }

        public Volt MaximumModuleVoltageValue { get => this.GetU16<Volt>(66, Volt.Deci); }

        public ushort MinimumModuleVoltageIndex { get => this.GetU16(68); }

        public Volt MinimumModuleVoltageValue { get => this.GetU16<Volt>(70, Volt.Deci); }

        public WattHour RatedCapacity { get => this.GetU32<WattHour>(72, WattHour.Unit); }

        public WattHour RemainCapacity { get => this.GetU32<WattHour>(76, WattHour.Unit); }

        public ushort PackNum { get => this.GetU16(80); }
    }

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2BATClusterStatusRegister : DataBackedBand
    {
        public BandH2BATClusterStatusRegister()
            : base(BandForge.GetMetadataFor<BandH2BATClusterStatusRegister>(), false)
        {
        }

        public BandH2BATClusterStatusRegister(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandH2BATClusterStatusRegister>())
        {
        }

        public BandH2BATClusterStatusRegister(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandH2BATClusterStatusRegister>())
        {
        }


        public ushort BatteryClusterOperatingStatus { get => this.GetU16(0); }

        public ushort FullChargeFlag { get => this.GetU16(2); }

        public ushort EmptyDischargeFlag { get => this.GetU16(4); }

        public H2BMSFaultMsgLv123 ClusterAlarmCodeLevel1 { get => (H2BMSFaultMsgLv123)this.GetU32(6); }

        public H2BMSFaultMsgLv123 ClusterAlarmCodeLevel2 { get => (H2BMSFaultMsgLv123)this.GetU32(10); }

        public H2BMSFaultMsgLv123 ClusterAlarmCodeLevel3 { get => (H2BMSFaultMsgLv123)this.GetU32(14); }

        public H2BMSMaintFaultMsg1 ClusterMaintenanceAlarmCode { get => (H2BMSMaintFaultMsg1)this.GetU32(18); }

        public H2BMSMaintFaultMsg2 ClusterMaintenanceAlarmCode2 { get => (H2BMSMaintFaultMsg2)this.GetU32(22); }

        public uint SBMUCommunicationFaultAddress { get => this.GetU32(26); }

        public uint SBMUHardwareFaultAddress { get => this.GetU32(30); }

        public uint SBMUDisconnectionFaultAddress { get => this.GetU32(34); }

        public uint SBMUTemperatureSensorOpenCircuitAddress { get => this.GetU32(38); }

        public uint SBMUBalancingFaultAddress { get => this.GetU32(42); }

        public uint SBMUReservedFault1 { get => this.GetU32(46); }

        public uint SBMUReservedFault2 { get => this.GetU32(50); }

        public uint SBMUReservedFault3 { get => this.GetU32(54); }

        public uint SBMUReservedFault4 { get => this.GetU32(58); }
    }

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2BatteryVersionlRegister : DataBackedBand
    {
        public BandH2BatteryVersionlRegister()
            : base(BandForge.GetMetadataFor<BandH2BatteryVersionlRegister>(), false)
        {
        }

        public BandH2BatteryVersionlRegister(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandH2BatteryVersionlRegister>())
        {
        }

        public BandH2BatteryVersionlRegister(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandH2BatteryVersionlRegister>())
        {
        }


        public ushort Softversion { get => this.GetU16(0); }

    }

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2ClusterRelayStatusRegister : DataBackedBand
    {
        public BandH2ClusterRelayStatusRegister()
            : base(BandForge.GetMetadataFor<BandH2ClusterRelayStatusRegister>(), false)
        {
        }

        public BandH2ClusterRelayStatusRegister(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandH2ClusterRelayStatusRegister>())
        {
        }

        public BandH2ClusterRelayStatusRegister(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandH2ClusterRelayStatusRegister>())
        {
        }


        public ushort MainPositiveRelayStatus { get => this.GetU16(0); }

        public ushort MainNegativeRelayStatus { get => this.GetU16(2); }

        public ushort MainPrechargeRelayStatus { get => this.GetU16(4); }

        public ushort CircuitBreakerRelayStatus { get => this.GetU16(6); }

        public ushort FanRelayStatus { get => this.GetU16(8); }

        public ushort ChargingRelayStatus { get => this.GetU16(10); }

        public ushort DischargingRelayStatus { get => this.GetU16(12); }

        public ushort DryContactStatus { get => this.GetU16(14); }

    }

    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandH2SystemRunningParameterInfoRegister : DataBackedBand
    {
        public BandH2SystemRunningParameterInfoRegister()
            : base(BandForge.GetMetadataFor<BandH2SystemRunningParameterInfoRegister>(), false)
        {
        }

        public BandH2SystemRunningParameterInfoRegister(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<BandH2SystemRunningParameterInfoRegister>())
        {
        }

        public BandH2SystemRunningParameterInfoRegister(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<BandH2SystemRunningParameterInfoRegister>())
        {
        }


        public Volt PassiveBalanceActivationDiffVoltage { get => this.GetU16<Volt>(0, Volt.Milli); }

        public Volt PassiveBalanceActivationSingleCellMinVoltage { get => this.GetU16<Volt>(2, Volt.Milli); }

        public Celsius FanTurnOnTemp { get => this.GetU16<Celsius>(4, Celsius.Unit) - (Celsius)(40); }

        public Celsius FanTurnOffTemp { get => this.GetU16<Celsius>(6, Celsius.Unit) - (Celsius)(40); }

        public Volt FanSingleCellVoltage { get => this.GetU16<Volt>(8, Volt.Milli); }

        public Ampere SingleClusterMaxAllowChargeCurrent { get => this.GetU16<Ampere>(10, Ampere.Deci); }

        public Ampere SingleClusterMinAllowChargeCurrent { get => this.GetU16<Ampere>(12, Ampere.Deci); }

        public Volt ChargeCurrentReductionSingleVoltage { get => this.GetU16<Volt>(14, Volt.Milli); }

        public Volt ChargeStopSingleVoltage { get => this.GetU16<Volt>(16, Volt.Milli); }

        public Ampere SingleClusterMaxAllowDischargeCurrent { get => this.GetU16<Ampere>(18, Ampere.Deci); }

        public Ampere SingleClusterMinAllowDischargeCurrent { get => this.GetU16<Ampere>(20, Ampere.Deci); }

        public Volt DischargeCurrentReductionSingleVoltage { get => this.GetU16<Volt>(22, Volt.Milli); }

        public Volt DischargeStopSingleVoltage { get => this.GetU16<Volt>(24, Volt.Milli); }

        public Volt PrechargeVoltage { get => this.GetU16<Volt>(26, Volt.Deci); }

        public Volt ClusterCumAndCollTotalVoltageDiffAlarmValue { get => this.GetU16<Volt>(28, Volt.Deci); }
    }
}
