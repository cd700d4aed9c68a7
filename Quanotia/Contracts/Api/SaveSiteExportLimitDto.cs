/*
 * Request that saves a site's export limits for one serial number. It covers three independent
 * limits: a hard limit, a fixed soft limit, and a flexible soft limit that is tied to a Dnsp id
 * and an Nmi. Each setting is nullable, and a null setting was simply not supplied by the caller.
 */
namespace Quanotia.Contracts.Api
{
    public class SaveSiteExportLimitDto
    {
        /// <summary>
        /// Every argument except serialNumber defaults to null, so a call can pass just some of the
        /// limits by name and leave the rest null. The first flag's parameter is spelled
        /// exportHardLimitEnabled, but it feeds ExportHardLimitEnable.
        /// </summary>
        public SaveSiteExportLimitDto(string serialNumber, bool? exportHardLimitEnabled = null, int? exportHardLimitW = null,
            bool? exportSoftLimitFixedEnable = null, int? exportSoftLimitFixedW = null,
            bool? exportSoftLimitFlexibleEnable = null, int? exportSoftLimitFlexibleDnspId = null, string exportSoftLimitFlexibleNmi = null)
        {
            SerialNumber = serialNumber;
            ExportHardLimitEnable = exportHardLimitEnabled;
            ExportHardLimitW = exportHardLimitW;
            ExportSoftLimitFixedEnable = exportSoftLimitFixedEnable;
            ExportSoftLimitFixedW = exportSoftLimitFixedW;
            ExportSoftLimitFlexibleEnable = exportSoftLimitFlexibleEnable;
            ExportSoftLimitFlexibleDnspId = exportSoftLimitFlexibleDnspId;
            ExportSoftLimitFlexibleNmi = exportSoftLimitFlexibleNmi;
        }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Installer/Commission hard limit
        /// </summary>
        public bool? ExportHardLimitEnable { get; set; }
        /// <summary>
        /// The hard limit's value in watts. It is separate from its enable flag, so either one can
        /// be null without the other.
        /// </summary>
        public int? ExportHardLimitW { get; set; }

        /// <summary>
        /// Fixed export limit (DRED, Installer/Commission soft limit)
        /// </summary>
        public bool? ExportSoftLimitFixedEnable { get; set; }
        /// <summary>
        /// The fixed soft limit's value in watts, paired with the enable flag above.
        /// </summary>
        public int? ExportSoftLimitFixedW { get; set; }

        /// <summary>
        /// Flexible export limit (aka Active Export Limit, Opel)
        /// </summary>
        public bool? ExportSoftLimitFlexibleEnable { get; set; }
        /// <summary>
        /// These two identify the flexible limit by Dnsp id and Nmi rather than by a watt figure.
        /// </summary>
        public int? ExportSoftLimitFlexibleDnspId { get; set; }
        public string ExportSoftLimitFlexibleNmi { get; set; }
    }
}
