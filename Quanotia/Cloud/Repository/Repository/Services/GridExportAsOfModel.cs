/*
 * Holds export-limit settings per serial number in two string-only shapes, one with site-level
 * fields and one with smart-inverter control fields; nothing here parses or checks them.
 */
namespace Cloud.Repository.Repository.Services
{
    public class GridExportAsOfModel
    {
        public string SerialNumber { get; set; }
        public string DoesSiteRequireExportLimit { get; set; }
        public string SiteExportLimitW { get; set; }
    }

    public class SmartInverterGridExportAsOfModel
    {
        public string SerialNumber { get; set; }
        public string ExportLimitControlEn { get; set; }
        public string ExportLimitControlSoftLim { get; set; }
    }
}
