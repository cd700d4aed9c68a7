using System;
using Newtonsoft.Json;
using NodaTime;
using NodaTime.Serialization.JsonNet;
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Live readings and energy counters from one inverter. With OptOut every public property is
    /// serialized, and reading goes through the single constructor by argument name.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class InverterBandBTelemetry : ITelemetryBand
    {
        /// <summary>
        /// Argument names must match the property names, ignoring case, for Newtonsoft.Json to bind
        /// them on reading. A renamed argument is left at its default value.
        /// </summary>
        public InverterBandBTelemetry(Volt vpv1, Ampere ipv1, PvMode pV1Mode, Volt vpv2, Ampere ipv2, PvMode pV2Mode,
         Volt vBattery1, BMSStatusMasks bMSStatus, Celsius bMSPackTemp, Ampere iBattery1, Ampere bMSChargeIMax,
         Ampere bMSDischargeIMax, BatteryErrorMasks bMSErrorCode, decimal sOC, ushort inverterWarningCode,
         decimal bMS_SoH, BattMode batteryWorkMode, BatteryErrorMasks bMSWarningCode,
         bool meterStatus, Volt vGrid, Ampere iGrid, Watt pGrid, Frequency fGrid,
         GridMode gridMode, Volt vLoad, Ampere iLoad, Watt onGridLoadPower, Frequency fLoad,
         LoadMode loadMode, InverterWorkMode workMode, Celsius temperature, InverterErrorMode errorMessage,
         WattHour eGridTotal, TimeSpan hGridTotal, WattHour eGridDay, WattHour eLoadDay, WattHour eTotalLoad,
         Watt totalPower, WattHour ePvTotal, GridInOutFlag gridInOutFlag, Watt backupLoadPower, decimal meterPowerFactor,
         DiagStatus diagStatus, DRMStatus dRMStatus, float eTotalSellF, float eTotalBuyF,
         Volt vpv3, Ampere ipv3, PvMode pV3Mode, Volt vGridUo, Ampere iGridUo, Volt vGridWo, Ampere iGridWo,
         WattHour eBatteryCharge, WattHour eBatteryDischarge, Watt ppv1, Watt ppv2, Watt ppv3,
         Watt batteryPower, WattHour eTotalSellI, WattHour eTotalBuyI,
         WattHour eBatChargeToday, WattHour eBatDischargeToday)
        {

            // Assignments follow the argument order. Keep new fields in the same position in both
            // lists so each value lands in the right property.
            Vpv1 = vpv1;
            Ipv1 = ipv1;
            PV1Mode = pV1Mode;
            Vpv2 = vpv2;
            Ipv2 = ipv2;
            PV2Mode = pV2Mode;
            VBattery1 = vBattery1;
            BMSStatus = bMSStatus;
            BMSPackTemp = bMSPackTemp;
            IBattery1 = iBattery1;
            BMSChargeIMax = bMSChargeIMax;
            BMSDischargeIMax = bMSDischargeIMax;
            BMSErrorCode = bMSErrorCode;
            // SOC and BMS_SoH are plain decimals with no unit type, so their scale is whatever the
            // producer supplied.
            SOC = sOC;
            // Kept as a raw number rather than a flag enum, unlike the BMS error and warning
            // codes.
            InverterWarningCode = inverterWarningCode;
            BMS_SoH = bMS_SoH;
            BatteryWorkMode = batteryWorkMode;
            // Reuses BatteryErrorMasks, so warnings and errors share one set of bit meanings.
            BMSWarningCode = bMSWarningCode;
            MeterStatus = meterStatus;
            VGrid = vGrid;
            IGrid = iGrid;
            PGrid = pGrid;
            FGrid = fGrid;
            GridMode = gridMode;
            VLoad = vLoad;
            ILoad = iLoad;
            OnGridLoadPower = onGridLoadPower;
            FLoad = fLoad;
            LoadMode = loadMode;
            WorkMode = workMode;
            Temperature = temperature;
            ErrorMessage = errorMessage;
            EGridTotal = eGridTotal;
            // A TimeSpan, not energy. It is an accumulated duration in spite of the WattHour
            // naming pattern around it.
            HGridTotal = hGridTotal;
            EGridDay = eGridDay;
            ELoadDay = eLoadDay;
            ETotalLoad = eTotalLoad;
            TotalPower = totalPower;
            EPvTotal = ePvTotal;
            GridInOutFlag = gridInOutFlag;
            BackupLoadPower = backupLoadPower;
            MeterPowerFactor = meterPowerFactor;
            DiagStatus = diagStatus;
            DRMStatus = dRMStatus;
            ETotalSellF = eTotalSellF;
            ETotalBuyF = eTotalBuyF;
            Vpv3 = vpv3;
            Ipv3 = ipv3;
            PV3Mode = pV3Mode;
            VGridUo = vGridUo;
            IGridUo = iGridUo;
            VGridWo = vGridWo;
            IGridWo = iGridWo;
            EBatteryCharge = eBatteryCharge;
            EBatteryDischarge = eBatteryDischarge;
            // The per-string powers are separate readings. Nothing here requires them to equal
            // voltage times current.
            Ppv1 = ppv1;
            Ppv2 = ppv2;
            Ppv3 = ppv3;
            BatteryPower = batteryPower;
            ETotalSellI = eTotalSellI;
            ETotalBuyI = eTotalBuyI;
            EBatChargeToday = eBatChargeToday;
            EBatDischargeToday = eBatDischargeToday;
        }

        /// <summary>
        /// PV1 voltage
        /// </summary>
        public Volt Vpv1 { get; private set; }

        /// <summary>
        /// PV1 amp
        /// </summary>
        public Ampere Ipv1 { get; private set; }

        /// <summary>
        /// PV1 input mode
        /// </summary>
        public PvMode PV1Mode { get; private set; }

        /// <summary>
        /// PV2 voltage
        /// </summary>
        public Volt Vpv2 { get; private set; }

        /// <summary>
        /// PV2 amp
        /// </summary>
        public Ampere Ipv2 { get; private set; }

        /// <summary>
        /// PV2 input mode
        /// </summary>
        public PvMode PV2Mode { get; private set; }

        /// <summary>
        /// Battery 1 voltage
        /// </summary>
        public Volt VBattery1 { get; private set; } 

        /// <summary>
        /// BMS information for control and operation status display (bit)
        ///Bit0: Total voltage protection
        ///Bit1: Cell voltage protection
        ///Bit2: Charge over-current protection
        ///Bit3: Discharge over-current protection
        ///Bit4: High temperature protection
        ///Bit5: Low temperature protection
        ///Bit6: Short circuit protection
        ///Bit7: communication failure
        ///Bit8: Heating (means battery cell is too low and heating film is heating)
        ///Bit9-bit15: reserved
        /// </summary>

        public BMSStatusMasks BMSStatus { get; private set; }

        /// <summary>
        /// Cell temperature
        /// </summary>
        public Celsius BMSPackTemp { get; private set; } 

        /// <summary>
        /// Battery 1 amp
        /// </summary>
        public Ampere IBattery1 { get; private set; }

        /// <summary>
        /// BMS limite charge current
        /// </summary>
        public Ampere BMSChargeIMax { get; private set; }

        /// <summary>
        /// BMS limite discharge current
        /// </summary>
        public Ampere BMSDischargeIMax { get; private set; }

        /// <summary>
        /// BMS error codes
        /// </summary>
        public BatteryErrorMasks BMSErrorCode { get; private set; }

        /// <summary>
        /// Battery SOC
        /// </summary>
        public decimal SOC { get; private set; }

        /// <summary>
        /// Inverter warning code
        /// </summary>
        public UInt16 InverterWarningCode { get; private set; }

        /// <summary>
        /// Battery SOH
        /// </summary>
        public decimal BMS_SoH { get; private set; }

        /// <summary>
        /// Battery working mode
        /// </summary>
        public BattMode BatteryWorkMode { get; private set; }
        
        /// <summary>
        /// BMS warning code
        /// </summary>
        public BatteryErrorMasks BMSWarningCode { get; private set; }

        /// <summary>
        /// Smart meter connected normal, or lose
        /// </summary>
        public bool MeterStatus { get; private set; }

        /// <summary>
        /// Grid voltage
        /// </summary>
        public Volt VGrid { get; private set; } 

        /// <summary>
        /// Grid amp
        /// </summary>
        public Ampere IGrid { get; private set; } 

        /// <summary>
        /// Grid power
        /// </summary>
        public Watt PGrid { get; private set; } 

        /// <summary>
        /// Grid frequency
        /// </summary>
        public Frequency FGrid { get; private set; } 

        /// <summary>
        /// Grid mode
        /// </summary>
        public GridMode GridMode { get; private set; }

        /// <summary>
        /// Load voltage                                                                                                                               
        /// </summary>
        public Volt VLoad { get; private set; } 

        /// <summary>
        /// Load amp
        /// </summary>
        public Ampere ILoad { get; private set; } 

        /// <summary>
        /// Load power
        /// </summary>
        public Watt OnGridLoadPower{ get; private set; }

        /// <summary>
        /// Load frequency
        /// </summary>
        public Frequency FLoad { get; private set; } 

        /// <summary>
        /// Load mode
        /// </summary>
        public LoadMode LoadMode { get; private set; }

        /// <summary>
        /// Inverter working mode
        /// </summary>
        public InverterWorkMode WorkMode { get; private set; }

        /// <summary>
        /// Temperature of inverter radiator
        /// </summary>
        public Celsius Temperature { get; private set; } 

        /// <summary>
        /// Inverter error message
        /// </summary>
        public InverterErrorMode ErrorMessage { get; private set; }
        
        /// <summary>
        /// Total power generation
        /// </summary>
        public WattHour EGridTotal{ get; private set; }

        /// <summary>
        ///Hour power generation
        /// </summary>
        public TimeSpan HGridTotal { get; private set; }

        /// <summary>
        /// Daily power consumption
        /// </summary>
        public WattHour EGridDay { get; private set; }

        /// <summary>
        /// Daily load consumption
        /// </summary>
        public WattHour ELoadDay { get; private set; }

        /// <summary>
        /// Load Total Usage
        /// </summary>
        public WattHour ETotalLoad { get; private set; }

        /// <summary>
        /// Power after shunt
        /// </summary>
        public Watt TotalPower { get; private set; }

        /// <summary>
        /// Total PV generation
        /// </summary>
        public WattHour EPvTotal { get; private set; }

        /// <summary>
        /// 0: Power failure
        ///1:  Feed-in
        ///3. : Net buy
        ///Not used: not working
        /// </summary>
        public GridInOutFlag GridInOutFlag { get; private set; } 

        /// <summary>
        /// Backup load power
        /// </summary>
        public Watt BackupLoadPower { get; private set; }

        /// <summary>
        /// Smart meter power rate value
        /// </summary>
        public decimal MeterPowerFactor { get; private set; }

        /// <summary>
        /// Diag 1 status
        /// </summary>
        public DiagStatus DiagStatus { get; private set; }

        /// <summary>
        /// DRM status
        /// </summary>
        public DRMStatus DRMStatus { get; private set; }

        /// <summary>
        /// Feed total energy
        /// </summary>
        public float ETotalSellF { get; private set; }

        /// <summary>
        /// Purchases of total energy
        /// </summary>
        public float ETotalBuyF { get; private set; } 

        /// <summary>
        /// PV3 voltage
        /// </summary>
        public Volt Vpv3 { get; private set; } 

        /// <summary>
        /// PV3 amp
        /// </summary>
        public Ampere Ipv3 { get; private set; } 

        /// <summary>
        /// PV3 input mode
        /// </summary>
        public PvMode PV3Mode { get; private set; }

        /// <summary>
        /// Grid side output relay side voltage
        /// </summary>
        public Volt VGridUo { get; private set; }

        /// <summary>
        /// Grid side output relay side amp
        /// </summary>
        public Ampere IGridUo { get; private set; }

        /// <summary>
        /// Grid side output load side voltage
        /// </summary>
        public Volt VGridWo { get; private set; } 

        /// <summary>
        /// Grid side output load side amp
        /// </summary>
        public Ampere IGridWo { get; private set; } 

        /// <summary>
        /// Battery charging energy
        /// </summary>
        public WattHour EBatteryCharge { get; private set; }

        /// <summary>
        /// Battery discharge energy
        /// </summary>
        public WattHour EBatteryDischarge { get; private set; }

        /// <summary>
        /// Pv1 power
        /// </summary>
        public Watt Ppv1 { get; private set; }

        /// <summary>
        /// Pv2 power
        /// </summary>
        public Watt Ppv2 { get; private set; }

        /// <summary>
        /// Pv3 power
        /// </summary>
        public Watt Ppv3 { get; private set; }

        /// <summary>
        /// Battery power
        /// </summary>
        public Watt BatteryPower { get; private set; }

        /// <summary>
        /// Daily feed in energy
        /// </summary>
        public WattHour ETotalSellI { get; private set; }

        /// <summary>
        /// Daily net buy energy
        /// </summary>
        public WattHour ETotalBuyI { get; private set; }

        /// <summary>
        /// Daily battery charge energy
        /// </summary>
        public WattHour EBatChargeToday { get; private set; }

        /// <summary>
        /// Daily battery discharge energy
        /// </summary>
        public WattHour EBatDischargeToday { get; private set; }
    }
}
