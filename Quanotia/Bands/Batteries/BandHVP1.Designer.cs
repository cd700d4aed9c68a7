#pragma warning disable 1591
namespace Quanotia.Bands.Batteries {
    
    
    /// <summary>
    ///CRH-1:[0x1421]Battery hv info1
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVP1 : DataBackedBand {
        
        public BandHVP1() : 
                base(BandForge.GetMetadataFor<global::Quanotia.Bands.Batteries.BandHVP1>(), false) {
        }
        
        public BandHVP1(byte[] bytes) : 
                base(bytes, BandForge.GetMetadataFor<global::Quanotia.Bands.Batteries.BandHVP1>()) {
        }
        
        public BandHVP1(string encodedBytes) : 
                base(encodedBytes, BandForge.GetMetadataFor<global::Quanotia.Bands.Batteries.BandHVP1>()) {
        }
        
        /// <summary>
        ///[0x0] info flags (BsInfo in CAN PROTOCALL of PYLON Low Voltage Batteiy)
        /// </summary>
        public global::Quanotia.Contracts.Telemetry.PylonHVBasicStatus BasicStatus {
            get {
                return ((global::Quanotia.Contracts.Telemetry.PylonHVBasicStatus)(this.GetU16(0)));
            }
        }
        
        /// <summary>
        ///[0x2] state flags 1 (DiscInfo in CAN PROTOCALL of PYLON Low Voltage Batteiy)
        /// </summary>
        public global::Quanotia.Contracts.Telemetry.PylonHVProtectionStatus ProtectInformation {
            get {
                return ((global::Quanotia.Contracts.Telemetry.PylonHVProtectionStatus)(this.GetU16(2)));
            }
        }
        
        /// <summary>
        ///[0x4] state flags 2 (WarnInfo in CAN PROTOCALL of PYLON Low Voltage Batteiy)
        /// </summary>
        public global::Quanotia.Contracts.Telemetry.PylonHVAlarmStatus AlarmInformation {
            get {
                return ((global::Quanotia.Contracts.Telemetry.PylonHVAlarmStatus)(this.GetU16(4)));
            }
        }
        
        /// <summary>
        ///[0x6] total voltage
        /// </summary>
        public global::Quanotia.Units.Volt TotalVoltage {
            get {
                return this.GetU16<global::Quanotia.Units.Volt>(6, global::Quanotia.Units.Volt.Deci);
            }
        }
        
        /// <summary>
        ///[0x8] current(+charge/-discharge)
        /// </summary>
        public global::Quanotia.Units.Ampere Current {
            get {
                return this.GetS32<global::Quanotia.Units.Ampere>(8, global::Quanotia.Units.Ampere.Centi);
            }
        }
        
        /// <summary>
        ///[0xC] temperature
        /// </summary>
        public global::Quanotia.Units.Celsius Temperature {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(12, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xE] state of charge
        /// </summary>
        public decimal SOC {
            get {
                return (( decimal)(this.GetU16(14)))* new decimal(1,0,0,false,2);
            }
        }
        
        /// <summary>
        ///[0x10] cycle time
        /// </summary>
        public ushort CycleTime {
            get {
                return this.GetU16(16);
            }
        }
        
        /// <summary>
        ///[0x12] Max charge voltage
        /// </summary>
        public global::Quanotia.Units.Volt MaxChargeVoltageOfPile {
            get {
                return this.GetU16<global::Quanotia.Units.Volt>(18, global::Quanotia.Units.Volt.Deci);
            }
        }
        
        /// <summary>
        ///[0x14] Max charge current
        /// </summary>
        public global::Quanotia.Units.Ampere MaxChargeCurrent {
            get {
                return this.GetU32<global::Quanotia.Units.Ampere>(20, global::Quanotia.Units.Ampere.Centi);
            }
        }
        
        /// <summary>
        ///[0x18] Min disCharge voltage
        /// </summary>
        public global::Quanotia.Units.Volt MinDischargeVoltageOfPile {
            get {
                return this.GetU16<global::Quanotia.Units.Volt>(24, global::Quanotia.Units.Volt.Deci);
            }
        }
        
        /// <summary>
        ///[0x1A] Max disCharge current
        /// </summary>
        public global::Quanotia.Units.Ampere MaxDischargeCurrent {
            get {
                return this.GetS32<global::Quanotia.Units.Ampere>(26, global::Quanotia.Units.Ampere.Centi);
            }
        }
        
        /// <summary>
        ///[0x1E] Switching value
        /// </summary>
        public ushort SwitchingValue {
            get {
                return this.GetU16(30);
            }
        }
        
        /// <summary>
        ///[0x20] Cell overvoltage
        /// </summary>
        public global::Quanotia.Units.Volt MaxCellVoltage {
            get {
                return this.GetU16<global::Quanotia.Units.Volt>(32, global::Quanotia.Units.Volt.Milli);
            }
        }
        
        /// <summary>
        ///[0x22] Cell undervoltage
        /// </summary>
        public global::Quanotia.Units.Volt MinCellVoltage {
            get {
                return this.GetU16<global::Quanotia.Units.Volt>(34, global::Quanotia.Units.Volt.Milli);
            }
        }
        
        /// <summary>
        ///[0x24] Sequence number of cell max voltage
        /// </summary>
        public ushort SerialNumberOfMaxCellVoltage {
            get {
                return this.GetU16(36);
            }
        }
        
        /// <summary>
        ///[0x26] Sequence number of cell min voltage
        /// </summary>
        public ushort SerialNumberOfMinCellVoltage {
            get {
                return this.GetU16(38);
            }
        }
        
        /// <summary>
        ///[0x28] Cell overtemperature
        /// </summary>
        public global::Quanotia.Units.Celsius MaxCellTemperature {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(40, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x2A] Cell undertemperature
        /// </summary>
        public global::Quanotia.Units.Celsius MinCellTemperature {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(42, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x2C] Sequence number of cell max temperature
        /// </summary>
        public ushort SerialNumberOfMaxCellTemp {
            get {
                return this.GetU16(44);
            }
        }
        
        /// <summary>
        ///[0x2E] Sequence number of cell min temperature
        /// </summary>
        public ushort SerialNumberonMinCellTemp {
            get {
                return this.GetU16(46);
            }
        }
        
        /// <summary>
        ///[0x30] Module overvoltage
        /// </summary>
        public global::Quanotia.Units.Volt MaxModuleVoltage {
            get {
                return this.GetU16<global::Quanotia.Units.Volt>(48, global::Quanotia.Units.Volt.Centi);
            }
        }
        
        /// <summary>
        ///[0x32] Module undervoltage
        /// </summary>
        public global::Quanotia.Units.Volt MinModuleVoltage {
            get {
                return this.GetU16<global::Quanotia.Units.Volt>(50, global::Quanotia.Units.Volt.Centi);
            }
        }
        
        /// <summary>
        ///[0x34] Sequence number of module max voltage
        /// </summary>
        public ushort SerialNumberOfMaxModuleVoltage {
            get {
                return this.GetU16(52);
            }
        }
        
        /// <summary>
        ///[0x36] Sequence number of module min voltage
        /// </summary>
        public ushort SerialNumberOfMinModuleVoltage {
            get {
                return this.GetU16(54);
            }
        }
        
        /// <summary>
        ///[0x38] Module overtemperature
        /// </summary>
        public global::Quanotia.Units.Celsius MaxModuleTemperature {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(56, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x3A] Module undertemperature
        /// </summary>
        public global::Quanotia.Units.Celsius MinModuleTemperature {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(58, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x3C] Sequence number of module max temperature
        /// </summary>
        public ushort SerialNumberOfMaxModuleTemp {
            get {
                return this.GetU16(60);
            }
        }
        
        /// <summary>
        ///[0x3E] Sequence number of module min temperature
        /// </summary>
        public ushort SerialNumberOfMinModuleTemp {
            get {
                return this.GetU16(62);
            }
        }
        
        /// <summary>
        ///[0x40] state of health
        /// </summary>
        public decimal SOH {
            get {
                return (( decimal)(this.GetU16(64)))* new decimal(1,0,0,false,2);
            }
        }
        
        /// <summary>
        ///[0x42] remain capacity Ah
        /// </summary>
        public global::Quanotia.Units.WattHour RemainCapacity {
            get {
                return this.GetU32<global::Quanotia.Units.WattHour>(66, global::Quanotia.Units.WattHour.Unit);
            }
        }
        
        /// <summary>
        ///[0x46] Accumulate charge Ah
        /// </summary>
        public global::Quanotia.Units.WattHour ChargeCapacityOfpile {
            get {
                return this.GetU32<global::Quanotia.Units.WattHour>(70, global::Quanotia.Units.WattHour.Unit);
            }
        }
        
        /// <summary>
        ///[0x4A] Accumulate discharge Ah
        /// </summary>
        public global::Quanotia.Units.WattHour DischargeCapacityOfpile {
            get {
                return this.GetU32<global::Quanotia.Units.WattHour>(74, global::Quanotia.Units.WattHour.Unit);
            }
        }
        
        /// <summary>
        ///[0x4E] Daily accumulate charge Ah
        /// </summary>
        public global::Quanotia.Units.WattHour DailyAccumulateChargeCapacity {
            get {
                return this.GetU32<global::Quanotia.Units.WattHour>(78, global::Quanotia.Units.WattHour.Unit);
            }
        }
        
        /// <summary>
        ///[0x52] Daily accumulate discharge Ah
        /// </summary>
        public global::Quanotia.Units.WattHour DailyAccumulateDischargeCapacity {
            get {
                return this.GetU32<global::Quanotia.Units.WattHour>(82, global::Quanotia.Units.WattHour.Unit);
            }
        }
        
        /// <summary>
        ///[0x56] History accumulate charge Ah
        /// </summary>
        public global::Quanotia.Units.WattHour HistoryAccumulateChargeCapacity {
            get {
                return this.GetU32<global::Quanotia.Units.WattHour>(86, global::Quanotia.Units.WattHour.Kilo);
            }
        }
        
        /// <summary>
        ///[0x5A] History accumulate discharge Ah
        /// </summary>
        public global::Quanotia.Units.WattHour HistoryAccumulateDischargeCapacity {
            get {
                return this.GetU32<global::Quanotia.Units.WattHour>(90, global::Quanotia.Units.WattHour.Kilo);
            }
        }
        
        /// <summary>
        ///[0x5E-0x0] Force charge request mark
        /// </summary>
        public bool ForceChargeRequestMark {
            get {
                return this.GetBool<System.Int32>(this.GetU16(94), 1, 0, false);
            }
        }
        
        /// <summary>
        ///[0x60-0x0] Balance charge request mark (1 request)
        /// </summary>
        public bool BalanceChargeRequestMark1Request {
            get {
                return this.GetBool<System.Int32>(this.GetU16(96), 1, 0, false);
            }
        }
        
        /// <summary>
        ///[0x62]
        /// </summary>
        public byte[] Reserved0x1431 {
            get {
                return global::System.Linq.Enumerable.ToArray(this.GetRaw(98, 2));
            }
        }
        
        /// <summary>
        ///[0x64] BMS general Alarm
        /// </summary>
        public global::Quanotia.Contracts.Telemetry.PylonHVErrorCode1 ErrorCode1 {
            get {
                return ((global::Quanotia.Contracts.Telemetry.PylonHVErrorCode1)(this.GetU32(100)));
            }
        }
        
        /// <summary>
        ///[0x68] BMS Protect
        /// </summary>
        public global::Quanotia.Contracts.Telemetry.PylonHVErrorCode2 ErrorCode2 {
            get {
                return ((global::Quanotia.Contracts.Telemetry.PylonHVErrorCode2)(this.GetU32(104)));
            }
        }
        
        /// <summary>
        ///[0x6C] Single battery module number
        /// </summary>
        public ushort ModuleNumberInSeries {
            get {
                return this.GetU16(108);
            }
        }
        
        /// <summary>
        ///[0x6E] Cell number of each battery
        /// </summary>
        public ushort CellNumberInSeries {
            get {
                return this.GetU16(110);
            }
        }
        
        /// <summary>
        ///[0x70-0x0] Charge forbidden mark
        /// </summary>
        public bool ChargeForbiddenMark {
            get {
                return this.GetBool<System.Int32>(this.GetU16(112), 1, 0, false);
            }
        }
        
        /// <summary>
        ///[0x72-0x0] Discharge forbidden mark
        /// </summary>
        public bool DischargeForbiddenMark {
            get {
                return this.GetBool<System.Int32>(this.GetU16(114), 1, 0, false);
            }
        }
        
        /// <summary>
        ///[0x74]
        /// </summary>
        public byte[] Reserved0x143A {
            get {
                return global::System.Linq.Enumerable.ToArray(this.GetRaw(116, 44));
            }
        }
        
        /// <summary>
        ///[0xA0] Product SN code
        /// </summary>
        public string SNCode {
            get {
                return this.GetBufS(160, 32, global::Quanotia.Bands.StringProcessors.PylonHVDecode);
            }
        }
    }
}
#pragma warning restore 1591
