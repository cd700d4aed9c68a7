/*
 * Mutable settings record for one inverter. Its identity fields are SiteId, Nmi and SerialNumber.
 * It also holds nullable power and energy limits, battery sizes, a system type and minimum
 * state-of-charge fractions. The constructor stores all seventeen arguments unchanged and does no
 * validation.
 */
using Quanotia.Public.Metadata;

namespace Quanotia.Public.Api.EnergyData
{
    public class InverterConfiguration
    {
        /// <summary>
        /// Any limit may be null. Units follow the suffixes: VA, kW, kWh, and 0to1 for fractions.
        /// </summary>
        public InverterConfiguration(string siteId, string nmi, string serialNumber, decimal? generationHardLimitVA,
            decimal? generationSoftLimitVA, decimal? exportHardLimitkW, decimal? exportSoftLimitkW,
            decimal? siteExportLimitkW, decimal? batteryMaxChargePowerkW, decimal? batteryMaxDischargePowerkW,
            decimal? batteryCapacitykWh, decimal? usableBatteryCapacitykWh, string systemType,
            decimal? inverterMaxExportPowerkW, decimal? inverterMaxImportPowerkW, decimal? minSoC0to1,
            decimal? minOffgridSoC0to1)
        {
            SiteId = siteId;
            Nmi = nmi;
            SerialNumber = serialNumber;
            GenerationHardLimitVA = generationHardLimitVA;
            GenerationSoftLimitVA = generationSoftLimitVA;
            ExportHardLimitkW = exportHardLimitkW;
            ExportSoftLimitkW = exportSoftLimitkW;
            SiteExportLimitkW = siteExportLimitkW;
            BatteryMaxChargePowerkW = batteryMaxChargePowerkW;
            BatteryMaxDischargePowerkW = batteryMaxDischargePowerkW;
            BatteryCapacitykWh = batteryCapacitykWh;
            UsableBatteryCapacitykWh = usableBatteryCapacitykWh;
            SystemType = systemType;
            InverterMaxExportPowerkW = inverterMaxExportPowerkW;
            InverterMaxImportPowerkW = inverterMaxImportPowerkW;
            MinSoC0to1 = minSoC0to1;
            MinOffgridSoC0to1 = minOffgridSoC0to1;
        }

        /// <summary>
        /// The identity fields are get-only, so they can be set only through the constructor.
        /// </summary>
        public string SiteId { get; }
        public string Nmi { get; }
        public string SerialNumber { get; }

        /// <summary>
        /// The limits from here through InverterMaxImportPowerkW have public setters and can be
        /// adjusted after construction.
        /// </summary>
        public decimal? GenerationHardLimitVA { get; set; }

        public decimal? GenerationSoftLimitVA { get; set; }

        public decimal? ExportHardLimitkW { get; set; }

        public decimal? ExportSoftLimitkW { get; set; }

        [DER("Approved capacity", DERRegisterLevel = DERRegisterLevel.Level1)]
        public decimal? SiteExportLimitkW { get; set; }

        [MelreRa("Battery Max Power")] public decimal? BatteryMaxChargePowerkW { get; set; }

        [MelreRa("Battery Max Power")] public decimal? BatteryMaxDischargePowerkW { get; set; }

        public decimal? BatteryCapacitykWh { get; set; }

        public decimal? UsableBatteryCapacitykWh { get; set; }

        [DER("System type", DERRegisterLevel = DERRegisterLevel.No)]
        [MelreRa("Solution")]
        public string SystemType { get; set; }

        public decimal? InverterMaxExportPowerkW { get; set; }
        public decimal? InverterMaxImportPowerkW { get; set; }

        /// <summary>
        /// Both state-of-charge minimums are get-only, unlike the other numeric settings.
        /// </summary>
        public decimal? MinSoC0to1 { get; }
        public decimal? MinOffgridSoC0to1 { get; }
    }
}
