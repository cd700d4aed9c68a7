/*
 * Plain data types describing a site's energy setup, with no logic beyond two unit conversions.
 * SiteDetails holds nullable ratings and limits, and some of its properties carry DER or MelreRa
 * attributes with label strings. IEnergyNode describes a tree in which each node has static data,
 * a list of dynamic data and child nodes. StaticOnlyView mirrors that tree shape but keeps only
 * the static data. Small enums give fan state, phase and battery voltage type fixed integer
 * values.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.EnergyData
{
    public class SiteDetails
    {
        /// <summary>
        /// Each argument is copied to the property of the same name without checks, so any value,
        /// including the strings, may be null.
        /// </summary>
        public SiteDetails(decimal? generationHardLimitVA, decimal? generationSoftLimitVA, decimal? exportHardLimitkW, decimal? exportSoftLimitkW, decimal? siteExportLimitkW, decimal? batteryMaxChargePowerkW, decimal? batteryMaxDischargePowerkW, decimal? batteryCapacitykWh, decimal? usableBatteryCapacitykWh, string panelModel, decimal? panelSizekW, string systemType, decimal? inverterMaxExportPowerkW, decimal? inverterMaxImportPowerkW)
        {
            GenerationHardLimitVA = generationHardLimitVA;
            GenerationSoftLimitVA = generationSoftLimitVA;
            ExportHardLimitkW = exportHardLimitkW;
            ExportSoftLimitkW = exportSoftLimitkW;
            SiteExportLimitkW = siteExportLimitkW;
            BatteryMaxChargePowerkW = batteryMaxChargePowerkW;
            BatteryMaxDischargePowerkW = batteryMaxDischargePowerkW;
            BatteryCapacitykWh = batteryCapacitykWh;
            UsableBatteryCapacitykWh = usableBatteryCapacitykWh;
            PanelModel = panelModel;
            PanelSizekW = panelSizekW;
            SystemType = systemType;
            InverterMaxExportPowerkW = inverterMaxExportPowerkW;
            InverterMaxImportPowerkW = inverterMaxImportPowerkW;
        }

        public decimal? GenerationHardLimitVA { get; set; }
        public decimal? GenerationSoftLimitVA { get; set; }

        public decimal? ExportHardLimitkW { get; set; }
        /// <summary>
        /// Computed on every read, so it follows later sets of ExportHardLimitkW; 5 kW gives 5000
        /// W, and null stays null.
        /// </summary>
        public decimal? ExportHardLimitW => ExportHardLimitkW * 1000m;

        public decimal? ExportSoftLimitkW { get; set; }
        /// <summary>
        /// Same conversion as the hard limit; 2.5 kW reads as 2500 W.
        /// </summary>
        public decimal? ExportSoftLimitW => ExportSoftLimitkW * 1000m;

        [Metadata.DER("Approved capacity", DERRegisterLevel = Metadata.DERRegisterLevel.Level1)]
        public decimal? SiteExportLimitkW { get; set; }

        /// <summary>
        /// Charge and discharge power carry the same MelreRa label, so both map to one source
        /// field there.
        /// </summary>
        [Metadata.MelreRa("Battery Max Power")]
        public decimal? BatteryMaxChargePowerkW { get; set; }

        [Metadata.MelreRa("Battery Max Power")]
        public decimal? BatteryMaxDischargePowerkW { get; set; }
        public decimal? BatteryCapacitykWh { get; set; }
        public decimal? UsableBatteryCapacitykWh { get; set; }

        [Metadata.MelreRa("Panel Model")]
        public string PanelModel { get; set; }

        [Metadata.MelreRa("Panel Size")]
        public decimal? PanelSizekW { get; set; }

        /// <summary>
        /// One property carries both attributes, so it is labelled separately for each source, with
        /// DER register level No.
        /// </summary>
        [Metadata.DER("System type", DERRegisterLevel = Metadata.DERRegisterLevel.No)]
        [Metadata.MelreRa("Solution")]
        public string SystemType { get; set; }
        public decimal? InverterMaxExportPowerkW { get; set; }
        public decimal? InverterMaxImportPowerkW { get; set; }
    }

    /// <summary>
    /// On is 0, so an unset or default value reads as On, not Off.
    /// </summary>
    public enum BatteryCabinetFanState : int
    {
        On = 0,
        Off = 1
    }

    public enum PhaseId : int
    {
        /// <summary>
        /// This is the same as L1
        /// </summary>
        A = 0,
        /// <summary>
        /// This is the same as L2
        /// </summary>
        B = 1,
        /// <summary>
        /// This is the same as L3
        /// </summary>
        C = 2,
    }

    public interface IEnergyNode
    {
        string Id { get; }

        EnergyNodeStaticData StaticData { get; }

        List<EnergyNodeDynamicData> DynamicData { get; }

        /// <summary>
        /// Children are themselves IEnergyNode, so the structure can nest to any depth.
        /// </summary>
        List<IEnergyNode> Nodes { get; }
    }

    public class SolarRetailer
    {
        /// <summary>
        /// Name and ABN have no setters, so these constructor values are the only ones they ever
        /// hold.
        /// </summary>
        public SolarRetailer(string name, string aBN)
        {
            Name = name;
            ABN = aBN;
        }

        [Metadata.DER("Solar/DER Retailer company name", DERRegisterLevel = Metadata.DERRegisterLevel.Level1)]
        public string Name { get; }
        [Metadata.DER("Solar/DER Retailer company name ABN", DERRegisterLevel = Metadata.DERRegisterLevel.Level1)]
        public string ABN { get; }
    }

    /// <summary>
    /// Nodes is a settable IEnumerable rather than a List and may be null, so walkers must check it
    /// before recursing.
    /// </summary>
    public class StaticOnlyView
    {
        public EnergyNodeStaticData StaticData { get; set; }
        public IEnumerable<StaticOnlyView> Nodes { get; set; }
    }

    public enum BatteryVoltageType : int
    {
        /// <summary>
        /// Unknown is 0, so a default value means the voltage type is unknown.
        /// </summary>
        Unknown = 0,
        HV = 1,
        LV = 2,
    }
}
