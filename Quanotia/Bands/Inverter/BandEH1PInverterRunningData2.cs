namespace Quanotia.Bands.Inverter {
    using System;
    using System.Linq;
    using NodaTime;
    using Quanotia.Extensions;
    using Quanotia.Units;
    using Quanotia.Units.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandEH1PInverterRunningData2:DataBackedBand {
        /// <summary>
        /// Constructor to create a band from an existing metadata.
        /// This constructor should not be called from a BandExtender.
        /// </summary>
        public BandEH1PInverterRunningData2():base(Bands.BandForge.GetMetadataFor<BandEH1PInverterRunningData2>(),false) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its binary representation.
        /// </summary>
        /// <param name="bytes">Bytes to materialise the band</param>
        public BandEH1PInverterRunningData2(Byte[] bytes):
                base(bytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterRunningData2>()) {
        }

        /// <summary>
        /// Basic constructor to create a new band from its encoded form.
        /// </summary>
        /// <param name="encodedBytes">Encoded base64 string to materialise the band</param>
        public BandEH1PInverterRunningData2(string encodedBytes):
                base(encodedBytes, Bands.BandForge.GetMetadataFor<BandEH1PInverterRunningData2>()) {
        }

        public Quanotia.Units.Volt BattChargeVoltMax {
            get {
                return GetU16<Quanotia.Units.Volt>(0,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Contracts.Telemetry.BMSState BMSState {
            get {
                return (Quanotia.Contracts.Telemetry.BMSState)GetU16(2);
            }
        }
        public Quanotia.Contracts.Telemetry.InvertersInitState InverterInitState {
            get {
                return (Quanotia.Contracts.Telemetry.InvertersInitState)GetU16(4);
            }
        }
        public Quanotia.Contracts.Telemetry.SupportBatchUpgrade SupportBatchUpgrade {
            get {
                return (Quanotia.Contracts.Telemetry.SupportBatchUpgrade)GetU16(6);
            }
        }
        public System.Boolean FCASRunState {
            get {
                return GetBool<Int32>(GetU16(8),1,0,false);
            }
        }
        public Quanotia.Contracts.Telemetry.SetFlag NationalStandard {
            get {
                return (Quanotia.Contracts.Telemetry.SetFlag)GetU16(10);
            }
        }
        public Quanotia.Contracts.Telemetry.FaultCode01 FaultCode01 {
            get {
                return (Quanotia.Contracts.Telemetry.FaultCode01)GetU16(12);
            }
        }
        public Quanotia.Contracts.Telemetry.FaultCode02 FaultCode02 {
            get {
                return (Quanotia.Contracts.Telemetry.FaultCode02)GetU16(14);
            }
        }
        public Quanotia.Contracts.Telemetry.FaultCode03 FaultCode03 {
            get {
                return (Quanotia.Contracts.Telemetry.FaultCode03)GetU16(16);
            }
        }
        public Quanotia.Contracts.Telemetry.FaultCode04 FaultCode04 {
            get {
                return (Quanotia.Contracts.Telemetry.FaultCode04)GetU16(18);
            }
        }
        public Quanotia.Contracts.Telemetry.FaultCode05 FaultCode05 {
            get {
                return (Quanotia.Contracts.Telemetry.FaultCode05)GetU16(20);
            }
        }
        public Quanotia.Contracts.Telemetry.WorkState OperatingState {
            get {
                return (Quanotia.Contracts.Telemetry.WorkState)GetU16(22);
            }
        }
        public Quanotia.Contracts.Telemetry.EMSPowerMode PowerMode {
            get {
                return (Quanotia.Contracts.Telemetry.EMSPowerMode)GetU16(24);
            }
        }
        public Quanotia.Contracts.Telemetry.StandardWorkModeActState GridResponseCurve {
            get {
                return (Quanotia.Contracts.Telemetry.StandardWorkModeActState)GetU16(26);
            }
        }
        public Quanotia.Contracts.Telemetry.FaultCode06 FaultCode06 {
            get {
                return (Quanotia.Contracts.Telemetry.FaultCode06)GetU16(28);
            }
        }
        public Quanotia.Contracts.Telemetry.FaultCode07 FaultCode07 {
            get {
                return (Quanotia.Contracts.Telemetry.FaultCode07)GetU16(30);
            }
        }
        public Quanotia.Contracts.Telemetry.EnergyControlSwitch BatteryControlMode {
            get {
                return (Quanotia.Contracts.Telemetry.EnergyControlSwitch)GetU16(44);
            }
        }
        public Quanotia.Units.Volt BatteryVoltage {
            get {
                return GetU16<Quanotia.Units.Volt>(46,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere BatteryCurrent {
            get {
                return GetS16<Quanotia.Units.Ampere>(48,Quanotia.Units.Ampere.Deci);
            }
        }
        public System.Boolean BatteryCurrentDirection {
            get {
                return GetBool<Int32>(GetU16(50),1,0,false);
            }
        }
        public Quanotia.Units.Volt LLCBusVoltage {
            get {
                return GetU16<Quanotia.Units.Volt>(52,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Volt BackupVoltageL1 {
            get {
                return GetU16<Quanotia.Units.Volt>(54,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere BackupCurrentL1 {
            get {
                return GetU16<Quanotia.Units.Ampere>(56,Quanotia.Units.Ampere.Deci);
            }
        }
        public System.Decimal SOC {
            get {
                return ((System.Decimal)GetU16(58))*new decimal(1,0,0,false,2);
            }
        }
        public System.Decimal SOH {
            get {
                return ((System.Decimal)GetU16(60))*new decimal(1,0,0,false,2);
            }
        }
        public Quanotia.Units.Volt Vbattery {
            get {
                return GetU16<Quanotia.Units.Volt>(62,Quanotia.Units.Volt.Centi);
            }
        }
        public Quanotia.Units.Ampere Ibattery {
            get {
                return GetS16<Quanotia.Units.Ampere>(64,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Ampere BatteryChargeLimit {
            get {
                return GetU16<Quanotia.Units.Ampere>(66,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Ampere BatteryDischargeLimit {
            get {
                return GetU16<Quanotia.Units.Ampere>(68,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Contracts.Telemetry.BatteryFaultCode01 BatteryFaultCode01 {
            get {
                return (Quanotia.Contracts.Telemetry.BatteryFaultCode01)GetU16(70);
            }
        }
        public Quanotia.Contracts.Telemetry.BatteryFaultCode02 BatteryFaultCode02 {
            get {
                return (Quanotia.Contracts.Telemetry.BatteryFaultCode02)GetU16(72);
            }
        }
        public Quanotia.Units.Watt ACLoadPower {
            get {
                return GetU16<Quanotia.Units.Watt>(74,Quanotia.Units.Watt.Unit);
            }
        }
        public Quanotia.Units.Watt BackupLoadPower {
            get {
                return GetS16<Quanotia.Units.Watt>(76,Quanotia.Units.Watt.Unit);
            }
        }
        public Quanotia.Units.Watt Pbattery {
            get {
                return GetS32<Quanotia.Units.Watt>(78,Quanotia.Units.Watt.Unit);
            }
        }
        public Quanotia.Units.Watt GridActivePower {
            get {
                return GetS32<Quanotia.Units.Watt>(82,Quanotia.Units.Watt.Unit);
            }
        }
        public Quanotia.Units.Volt BackupVoltageL2 {
            get {
                return GetU16<Quanotia.Units.Volt>(86,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere BackupCurrentL2 {
            get {
                return GetU16<Quanotia.Units.Ampere>(88,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Volt BackupVoltageL3 {
            get {
                return GetU16<Quanotia.Units.Volt>(90,Quanotia.Units.Volt.Deci);
            }
        }
        public Quanotia.Units.Ampere BackupCurrentL3 {
            get {
                return GetU16<Quanotia.Units.Ampere>(92,Quanotia.Units.Ampere.Deci);
            }
        }
        public Quanotia.Units.Watt InverterPower {
            get {
                return GetS16<Quanotia.Units.Watt>(94,Quanotia.Units.Watt.Deca);
            }
        }
        public Quanotia.Contracts.Telemetry.BatteryManufacturer BatteryModelDSP {
            get {
                return (Quanotia.Contracts.Telemetry.BatteryManufacturer)GetU16(96);
            }
        }
        public System.Boolean BatteryDiscernFlag {
            get {
                return GetBool<Int32>(GetU16(98),1,0,false);
            }
        }
        public Quanotia.Contracts.Telemetry.BatteryManufacturer BatteryModel {
            get {
                return (Quanotia.Contracts.Telemetry.BatteryManufacturer)GetU16(100);
            }
        }
        public Quanotia.Units.WattHour EBatteryChargeTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(102,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EBatteryChargeDay {
            get {
                return GetU16<Quanotia.Units.WattHour>(106,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour EBatteryChargeYesterday {
            get {
                return GetU16<Quanotia.Units.WattHour>(108,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour EBatteryDischargeTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(110,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EBatteryDischargeDay {
            get {
                return GetU16<Quanotia.Units.WattHour>(114,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour EBatteryDischargeYesterday {
            get {
                return GetU16<Quanotia.Units.WattHour>(116,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour EBuyTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(118,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EBuyDay {
            get {
                return GetU16<Quanotia.Units.WattHour>(122,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour EBuyYesterday {
            get {
                return GetU16<Quanotia.Units.WattHour>(124,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour ESellTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(126,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour ESellDay {
            get {
                return GetU16<Quanotia.Units.WattHour>(130,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour ESellYesterday {
            get {
                return GetU16<Quanotia.Units.WattHour>(132,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour ELoadTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(134,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour ELoadDay {
            get {
                return GetU16<Quanotia.Units.WattHour>(138,Quanotia.Units.WattHour.Hecto);
            }
        }
        public Quanotia.Units.WattHour ELoadYesterday {
            get {
                return GetU16<Quanotia.Units.WattHour>(140,Quanotia.Units.WattHour.Hecto);
            }
        }
        public System.Decimal CleanEnergySchedule {
            get {
                return ((System.Decimal)GetU16(142))*new decimal(1,0,0,false,2);
            }
        }
        public Quanotia.Units.WattHour InverterTotalOutputPower {
            get {
                return GetU32<Quanotia.Units.WattHour>(144,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EGridBatteryCharge {
            get {
                return GetU32<Quanotia.Units.WattHour>(148,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EInverterGenerationTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(152,Quanotia.Units.WattHour.Kilo);
            }
        }
        public Quanotia.Units.WattHour EInverterAbsorbTotal {
            get {
                return GetU32<Quanotia.Units.WattHour>(156,Quanotia.Units.WattHour.Kilo);
            }
        }
    }
}
