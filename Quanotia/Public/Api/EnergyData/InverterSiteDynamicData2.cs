/*
 * Defines two later shapes of a site reading and the battery and PV string records they carry.
 * InverterSiteDynamicData2_19 repeats every value of InverterSiteDynamicData and adds a list of PV
 * strings and a BatteryData. InverterSiteDynamicData2_21 adds all-time battery charge and
 * discharge energy on top of that. Neither class derives from InverterSiteDynamicData, so code
 * typed against that class won't accept them. Every constructor only stores its arguments, and no
 * value is checked or derived.
 */
using System.Collections.Generic;
using Quanotia.Public.Metadata;

namespace Quanotia.Public.Api.EnergyData
{
    public class InverterSiteDynamicData2_19 : EnergyNodeDynamicData
    {
        /// <summary>
        /// Parameter order matches InverterSiteDynamicData's constructor through inverters, with
        /// pvs and battery appended. Every value is stored unchecked.
        /// </summary>
        public InverterSiteDynamicData2_19(
            string siteId,
            System.DateTime timestampUtc,
            List<Phase> phases,
            decimal? frequencyInstantaneousHz,
            decimal? batterySoCInstantaneous0to1,
            decimal? pvPowerInstantaneouskW,
            decimal? inverterTemperatureC,
            decimal? batteryPowerNegativeIsChargingkW,
            decimal? pvAllTimeEnergykWh,
            decimal? exportAllTimeEnergykWh,
            decimal? importAllTimeEnergykWh,
            decimal? loadAllTimeEnergykWh,
            SiteStatus status,
            List<InverterSiteDynamicDataSingleInverter> inverters,
            List<PVStringData> pvs,
            BatteryData battery
        ) : base(timestampUtc)
        {
            SiteId = siteId;
            Phases = phases;
            FrequencyInstantaneousHz = frequencyInstantaneousHz;
            BatterySoCInstantaneous0to1 = batterySoCInstantaneous0to1;
            PvPowerInstantaneouskW = pvPowerInstantaneouskW;
            InverterTemperatureC = inverterTemperatureC;
            BatteryPowerNegativeIsChargingkW = batteryPowerNegativeIsChargingkW;
            PvAllTimeEnergykWh = pvAllTimeEnergykWh;
            ExportAllTimeEnergykWh = exportAllTimeEnergykWh;
            ImportAllTimeEnergykWh = importAllTimeEnergykWh;
            LoadAllTimeEnergykWh = loadAllTimeEnergykWh;
            Status = status;
            Inverters = inverters;
            PVs = pvs;
            Battery = battery;
        }

        /// <summary>
        /// This is a shallow copy through the main constructor: Phases, Inverters, PVs and the
        /// Battery object are shared with b rather than duplicated. A change to any shared list is
        /// visible through both instances.
        /// </summary>
        public InverterSiteDynamicData2_19(InverterSiteDynamicData2_19 b) : this(b.SiteId, b.TimestampUtc, b.Phases,
            b.FrequencyInstantaneousHz, b.BatterySoCInstantaneous0to1, b.PvPowerInstantaneouskW, b.InverterTemperatureC,
            b.BatteryPowerNegativeIsChargingkW, b.PvAllTimeEnergykWh, b.ExportAllTimeEnergykWh, b.ImportAllTimeEnergykWh,
            b.LoadAllTimeEnergykWh, b.Status, b.Inverters, b.PVs, b.Battery)
        {
        }

        public string SiteId { get; }

        public List<Phase> Phases { get; set; }
        public decimal? FrequencyInstantaneousHz { get; set; }

        [MelreRa("Battery SOC")]
        public decimal? BatterySoCInstantaneous0to1 { get; set; }

        [MelreRa("PV Power")]
        public decimal? PvPowerInstantaneouskW { get; set; }

        [MelreRa("Inverter Temperature")]
        public decimal? InverterTemperatureC { get; set; }

        [MelreRa("Battery energy for discharge"), MelreRa("Battery energy for charge")]
        public decimal? BatteryPowerNegativeIsChargingkW { get; set; }

        [MelreRa("PV generation")]
        public decimal? PvAllTimeEnergykWh { get; set; }

        [MelreRa("Energy to Grid")]
        public decimal? ExportAllTimeEnergykWh { get; set; }

        [MelreRa("Energy from Grid")]
        public decimal? ImportAllTimeEnergykWh { get; set; }

        [MelreRa("Load")]
        public decimal? LoadAllTimeEnergykWh { get; set; }

        [MelreRa("System Status")]
        public SiteStatus Status { get; set; }

        public List<InverterSiteDynamicDataSingleInverter> Inverters { get; set; }
        /// <summary>
        /// PVs and Battery have no setter, unlike the readings above. After construction, only the
        /// contents of the PV list and the battery's own lists can change.
        /// </summary>
        public List<PVStringData> PVs { get; }
        public BatteryData Battery { get; }
    }

    /// <summary>
    /// Holds a battery-wide snapshot: pack current and voltage, a voltage type, a module count, and
    /// the cabinet and module lists, all get-only. NumberOfModules is stored apart from Modules,
    /// and nothing here ties it to Modules.Count; for example, 4 can arrive with an empty list.
    /// </summary>
    public class BatteryData
    {
        public BatteryData(decimal? currentNegativeIsChargingA, decimal? voltageV,
            BatteryVoltageType voltageType, int? numberOfModules, List<BatteryCabinetData> cabinets,
            List<BatteryModuleData> modules)
        {
            CurrentNegativeIsChargingA = currentNegativeIsChargingA;
            VoltageV = voltageV;
            VoltageType = voltageType;
            NumberOfModules = numberOfModules;
            Cabinets = cabinets;
            Modules = modules;
        }

        public decimal? CurrentNegativeIsChargingA { get; }
        public decimal? VoltageV { get; }
        public BatteryVoltageType VoltageType { get; }
        public int? NumberOfModules { get; }
        public List<BatteryCabinetData> Cabinets { get; }
        public List<BatteryModuleData> Modules { get; }
    }

    /// <summary>
    /// Stores one cabinet's temperature, which is null when absent, and its fan state. Neither
    /// value can change after construction.
    /// </summary>
    public class BatteryCabinetData
    {
        public BatteryCabinetData(decimal? temperatureC, BatteryCabinetFanState fanState)
        {
            TemperatureC = temperatureC;
            FanState = fanState;
        }

        public decimal? TemperatureC { get; }
        public BatteryCabinetFanState FanState { get; }
    }

    /// <summary>
    /// Holds the readings for one battery module. All four are nullable and stored unchecked, so
    /// SoC0To1 isn't clamped to 0..1, and current and power keep whatever sign the caller gives.
    /// </summary>
    public class BatteryModuleData
    {
        public BatteryModuleData(decimal? currentNegativeIsChargingA, decimal? voltageV,
            decimal? powerNegativeIsChargingkW, decimal? soC0to1)
        {
            CurrentNegativeIsChargingA = currentNegativeIsChargingA;
            VoltageV = voltageV;
            PowerNegativeIsChargingkW = powerNegativeIsChargingkW;
            SoC0To1 = soC0to1;
        }

        public decimal? CurrentNegativeIsChargingA { get; }
        public decimal? VoltageV { get; }
        public decimal? PowerNegativeIsChargingkW { get; }
        public decimal? SoC0To1 { get; }
    }

    public class PVStringData
    {
        /// <summary>
        /// The constructor takes non-nullable decimals, so an instance built here always has
        /// CurrentA and VoltageV set, even though both are declared decimal?. PowerkW is declared
        /// non-nullable.
        /// </summary>
        public PVStringData(decimal currentA, decimal voltageV, decimal powerkW)
        {
            CurrentA = currentA;
            VoltageV = voltageV;
            PowerkW = powerkW;
        }

        public decimal? CurrentA { get; }
        public decimal? VoltageV { get; }
        public decimal PowerkW { get; }
    }

    /// <summary>
    /// Holds the same values as InverterSiteDynamicData2_19 plus all-time battery charge and
    /// discharge energy. In the constructor, those two counters sit between the load counter and
    /// the status.
    /// </summary>
    public class InverterSiteDynamicData2_21 : EnergyNodeDynamicData
    {
        /// <summary>
        /// The two battery counters are decimal? like their neighbours. Swapping them with each
        /// other, or moving them relative to loadAllTimeEnergykWh, still compiles and silently
        /// mislabels the values.
        /// </summary>
        public InverterSiteDynamicData2_21(
            string siteId,
            System.DateTime timestampUtc,
            List<Phase> phases,
            decimal? frequencyInstantaneousHz,
            decimal? batterySoCInstantaneous0to1,
            decimal? pvPowerInstantaneouskW,
            decimal? inverterTemperatureC,
            decimal? batteryPowerNegativeIsChargingkW,
            decimal? pvAllTimeEnergykWh,
            decimal? exportAllTimeEnergykWh,
            decimal? importAllTimeEnergykWh,
            decimal? loadAllTimeEnergykWh,
            decimal? batteryChargeAllTimeEnergykWh,
            decimal? batteryDischargeAllTimeEnergykWh,
            SiteStatus status,
            List<InverterSiteDynamicDataSingleInverter> inverters,
            List<PVStringData> pvs,
            BatteryData battery
        ) : base(timestampUtc)
        {
            SiteId = siteId;
            Phases = phases;
            FrequencyInstantaneousHz = frequencyInstantaneousHz;
            BatterySoCInstantaneous0to1 = batterySoCInstantaneous0to1;
            PvPowerInstantaneouskW = pvPowerInstantaneouskW;
            InverterTemperatureC = inverterTemperatureC;
            BatteryPowerNegativeIsChargingkW = batteryPowerNegativeIsChargingkW;
            PvAllTimeEnergykWh = pvAllTimeEnergykWh;
            ExportAllTimeEnergykWh = exportAllTimeEnergykWh;
            ImportAllTimeEnergykWh = importAllTimeEnergykWh;
            LoadAllTimeEnergykWh = loadAllTimeEnergykWh;
            BatteryChargeAllTimeEnergykWh = batteryChargeAllTimeEnergykWh;
            BatteryDischargeAllTimeEnergykWh = batteryDischargeAllTimeEnergykWh;
            Status = status;
            Inverters = inverters;
            PVs = pvs;
            Battery = battery;
        }

        /// <summary>
        /// This is a shallow copy: every value, including both battery counters in their
        /// constructor position, comes from b unchanged. The lists and the Battery object are
        /// shared rather than cloned.
        /// </summary>
        public InverterSiteDynamicData2_21(InverterSiteDynamicData2_21 b) : this(b.SiteId, b.TimestampUtc, b.Phases,
            b.FrequencyInstantaneousHz, b.BatterySoCInstantaneous0to1, b.PvPowerInstantaneouskW, b.InverterTemperatureC,
            b.BatteryPowerNegativeIsChargingkW, b.PvAllTimeEnergykWh, b.ExportAllTimeEnergykWh, b.ImportAllTimeEnergykWh,
            b.LoadAllTimeEnergykWh, b.BatteryChargeAllTimeEnergykWh, b.BatteryDischargeAllTimeEnergykWh, b.Status, b.Inverters,
            b.PVs, b.Battery)
        {
        }

        public string SiteId { get; }

        public List<Phase> Phases { get; set; }
        public decimal? FrequencyInstantaneousHz { get; set; }

        [MelreRa("Battery SOC")]
        public decimal? BatterySoCInstantaneous0to1 { get; set; }

        [MelreRa("PV Power")]
        public decimal? PvPowerInstantaneouskW { get; set; }

        [MelreRa("Inverter Temperature")]
        public decimal? InverterTemperatureC { get; set; }

        [MelreRa("Battery energy for discharge"), MelreRa("Battery energy for charge")]
        public decimal? BatteryPowerNegativeIsChargingkW { get; set; }

        [MelreRa("PV generation")]
        public decimal? PvAllTimeEnergykWh { get; set; }

        [MelreRa("Energy to Grid")]
        public decimal? ExportAllTimeEnergykWh { get; set; }

        [MelreRa("Energy from Grid")]
        public decimal? ImportAllTimeEnergykWh { get; set; }

        [MelreRa("Load")]
        public decimal? LoadAllTimeEnergykWh { get; set; }

        /// <summary>
        /// Unlike the other energy counters, these two have no setter and no MelreRa attribute, so
        /// they can be set only at construction.
        /// </summary>
        public decimal? BatteryChargeAllTimeEnergykWh { get; }
        public decimal? BatteryDischargeAllTimeEnergykWh { get; }
        
        [MelreRa("System Status")]
        public SiteStatus Status { get; set; }

        public List<InverterSiteDynamicDataSingleInverter> Inverters { get; set; }
        public List<PVStringData> PVs { get; }
        public BatteryData Battery { get; }
    }
}
