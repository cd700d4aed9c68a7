/*
 * Holds one row of the live debug view as twenty-five read-only values. Each value is copied from
 * the constructor argument of the same name, with no conversion or checks. A row cannot change
 * once built, so a different value means constructing a new row.
 */
namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// One row of the live debug view. Powers follow the PowerBalancer signs (loads negative,
    /// battery negative when charging, grid negative when importing); every value may be null.
    /// </summary>
    public class AppDashboardDebugLiveSiteInfoDto
    {
        /// <summary>
        /// Arguments are positional and many neighbours share the type decimal?. Swapping two of
        /// them, for example solarW and batteryW, still compiles and silently fills the wrong
        /// columns, so keep call sites in this order.
        /// </summary>
        public AppDashboardDebugLiveSiteInfoDto(
            string rowType,
            string id,
            string description,
            decimal? acLoadW,
            decimal? solarW,
            decimal? batteryW,
            decimal? gridW,
            decimal? backupLoadW,
            string batteryStatus,
            string hasBatteries,
            string hasSolar,
            decimal? batterySoC,
            string gridStatus,
            decimal? batteryRemainingCapacity,
            decimal? batteryRatedCapacity,
            decimal? batteryCapacity,
            decimal? batteryV,
            decimal? solarQuanotiaPvDayTotalE,
            decimal? solarThirdPartyDayTotalE,
            decimal? solarDayTotalE,
            decimal? loadDayTotalAcE,
            decimal? loadDayTotalBackupE,
            decimal? gridDayTotalImportE,
            decimal? gridDayTotalExportE,
            decimal? inverterP)
        {
            RowType = rowType;
            Id = id;
            Description = description;
            AcLoadW = acLoadW;
            SolarW = solarW;
            BatteryW = batteryW;
            GridW = gridW;
            BackupLoadW = backupLoadW;
            // BatteryStatus, HasBatteries, HasSolar and GridStatus are strings, not bools or
            // enums, so their text is whatever the caller formatted.
            BatteryStatus = batteryStatus;
            HasBatteries = hasBatteries;
            HasSolar = hasSolar;
            BatterySoC = batterySoC;
            GridStatus = gridStatus;
            BatteryRemainingCapacity = batteryRemainingCapacity;
            BatteryRatedCapacity = batteryRatedCapacity;
            BatteryCapacity = batteryCapacity;
            BatteryV = batteryV;
            SolarQuanotiaPvDayTotalE = solarQuanotiaPvDayTotalE;
            SolarThirdPartyDayTotalE = solarThirdPartyDayTotalE;
            // SolarDayTotalE is stored as given; nothing here derives it from the two solar day
            // totals above or checks it against them.
            SolarDayTotalE = solarDayTotalE;
            LoadDayTotalAcE = loadDayTotalAcE;
            LoadDayTotalBackupE = loadDayTotalBackupE;
            // Import and export arrive as two separate totals, whereas GridW carries direction in
            // its sign.
            GridDayTotalImportE = gridDayTotalImportE;
            GridDayTotalExportE = gridDayTotalExportE;
            InverterP = inverterP;
        }

        public string RowType { get; }
        public string Id { get; }
        public string Description { get; }
        public decimal? AcLoadW { get; }
        public decimal? SolarW { get; }
        public decimal? BatteryW { get; }
        public decimal? GridW { get; }
        public decimal? BackupLoadW { get; }
        public string BatteryStatus { get; }
        public string HasBatteries { get; }
        public string HasSolar { get; }
        public decimal? BatterySoC { get; }
        public string GridStatus { get; }
        public decimal? BatteryRemainingCapacity { get; }
        public decimal? BatteryRatedCapacity { get; }
        public decimal? BatteryCapacity { get; }
        public decimal? BatteryV { get; }
        public decimal? SolarQuanotiaPvDayTotalE { get; }
        public decimal? SolarThirdPartyDayTotalE { get; }
        public decimal? SolarDayTotalE { get; }
        public decimal? LoadDayTotalAcE { get; }
        public decimal? LoadDayTotalBackupE { get; }
        public decimal? GridDayTotalImportE { get; }
        public decimal? GridDayTotalExportE { get; }
        public decimal? InverterP { get; }
    }
}
