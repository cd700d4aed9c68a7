/*
 * Flattens one system status into a read-only set of values for the dashboard. Each power reading
 * becomes a nullable watt value, and section summaries come from helper calls. The public
 * constructor takes every value directly. The static Make builds from a SystemStatus and returns
 * null when there is no status.
 */
using System;
using NodaTime;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;
using _Watt = Quanotia.Units.Watt;

namespace Quanotia.Dashboard
{
    // Use
    // - For future devices a null status should result from dashboard Make. 
    // - For currently historical devices a null status can be passed to Make if the status isn't available.
    public class DataForDashboard
    {
        /// <summary>
        /// Every value is supplied by the caller. DRM0Enable is not assigned on this path, so it
        /// stays null for objects built here.
        /// </summary>
        public DataForDashboard(int? siteExportLimitW, Version schemaVersion, Instant lastStatusDateUtc,
        _Watt? aCLoadP, SystemStatusEnums.Status? backupLoadStatus, _Watt? backupLoadP,
        SystemStatusEnums.GridStatusValue? gridStatus, _Watt? gridP,
        string inverterSN, string modelName, string firmwareVersion, _Watt? inverterP, 
        _Watt? thirdPartyInverterP, _Watt? pVP, BatteryStatus batterySummary,
        DateTime? windowsTime, string timeZone, bool? cTComms, bool bmsVersionMismatch, DailyEnergyTotals dailyEnergyTotals)
        {
            SiteExportLimitW = siteExportLimitW;

            SchemaVersion = schemaVersion;
            LastStatusDateUtc = lastStatusDateUtc;

            ACLoadP = aCLoadP;

            BackupLoadStatus = backupLoadStatus;
            BackupLoadP = backupLoadP;

            GridStatus = gridStatus;
            GridP = gridP;

            InverterSN = inverterSN;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            InverterP = inverterP;
            ThirdPartyInverterP = thirdPartyInverterP;

            PVP = pVP;

            BatterySummary = batterySummary;

            WindowsTime = windowsTime;
            TimeZone = timeZone;
            CTComms = cTComms;
            BmsVersionMismatch = bmsVersionMismatch;

            DailyEnergyTotals = dailyEnergyTotals;
        }
        
        
        /// <summary>
        /// Reached only through Make, which has already rejected a null status.
        /// </summary>
        private DataForDashboard(SystemStatus status)
        {
            // A status with no SiteLimits section gives a null export limit.
            SiteExportLimitW = status.SiteLimits?.GetFunctionalSiteExportLimitW();
            
            SchemaVersion = status.SchemaVersion;
            // NodaTime's FromDateTimeUtc throws unless status.Date has DateTimeKind.Utc.
            LastStatusDateUtc = Instant.FromDateTimeUtc(status.Date);
            
            // The same pattern is used for every power value below: a missing section or a missing
            // P gives null, and otherwise the reading is converted to decimal and cast to a
            // nullable watt.
            ACLoadP = status.ACLoad?.P != null ? (_Watt?)Convert.ToDecimal(status.ACLoad?.P) : null;
            
            BackupLoadStatus = status.BackupLoad?.Status;
            BackupLoadP = status.BackupLoad?.P != null ? (_Watt?)Convert.ToDecimal(status.BackupLoad?.P) : null;

            ThirdPartyInverterP = status.ThirdPartyInverter?.P != null 
                ? (_Watt?)Convert.ToDecimal(status.ThirdPartyInverter?.P) 
                : null;
            
            GridStatus = status.Grid?.Status;
            GridP = status.Grid?.P != null ? (_Watt?)Convert.ToDecimal(status.Grid?.P) : null;
            
            InverterSN = status.Inverter?.InverterSN;
            ModelName = status.Inverter?.ModelName;
            FirmwareVersion = status.Inverter?.FirmwareVersion;
            InverterP = status.Inverter?.InverterP != null 
                ? (_Watt?)Convert.ToDecimal(status.Inverter?.InverterP) 
                : null;

            // The battery summary and the daily totals are worked out by SystemStatusHelper from
            // the whole status, not from a single section.
            BatterySummary = SystemStatusHelper.GetBatterySummary(status);

            PVP = status.PV?.P != null ? (_Watt?)Convert.ToDecimal(status.PV?.P) : null;

            DailyEnergyTotals = SystemStatusHelper.GetDailyEnergyTotals(status);
            
            // A missing OuijaBoard section leaves WindowsTime, TimeZone and CTComms all null.
            WindowsTime = status?.OuijaBoard?.WindowsTime;
            TimeZone = status?.OuijaBoard?.TimeZone;
            CTComms = status?.OuijaBoard?.CTComms;

            // This path always reports no BMS version mismatch.
            BmsVersionMismatch = false;
            // True only when the DRED command is DRM0 and IsOn is exactly true. A missing DRED
            // section gives false, not null.
            DRM0Enable = status?.DRED?.DREDCommand == SystemStatusEnums.DREDCommand.DRM0 && status?.DRED?.IsOn == true;
            
        }
        
        public int? SiteExportLimitW { get; }
        public Version SchemaVersion { get; }

        public Instant LastStatusDateUtc { get; }

        public _Watt? ACLoadP { get; }

        public SystemStatusEnums.Status? BackupLoadStatus { get; }
        public _Watt? BackupLoadP { get; }

        public SystemStatusEnums.GridStatusValue? GridStatus { get; }
        public _Watt? GridP { get; }

        public string InverterSN { get; }
        public string ModelName { get; }
        public string FirmwareVersion { get; }
        public _Watt? InverterP { get; }
        public _Watt? ThirdPartyInverterP { get; }
        
        public _Watt? PVP { get; }
        
        public double? PvDayTotalE { get; }
        
        public BatteryStatus BatterySummary { get; }

        public DateTime? WindowsTime { get; }
        public string TimeZone { get; }
        
        public bool? CTComms { get; }

        public bool BmsVersionMismatch { get; }
        
        public DailyEnergyTotals DailyEnergyTotals { get; }
        public bool? DRM0Enable { get; }

        /// <summary>
        /// Matches the usage note above: a null status gives a null result instead of an object
        /// full of nulls.
        /// </summary>
        public static DataForDashboard Make(SystemStatus status)
        {
            if (status == null)
                return null;
            return new DataForDashboard(status);
        }
    }

    /// <summary>
    /// Daily energy totals in watt-hours for solar (total, own PV and third-party), load (AC and
    /// backup), grid (import and export) and battery (import and export). Each total can be null.
    /// </summary>
    public class DailyEnergyTotals
    {
        public DailyEnergyTotals(WattHour? solarDayTotalE, WattHour? solarQuanotiaPvDayTotalE, WattHour? solarThirdPartyDayTotalE,
            WattHour? loadDayTotalAcE, WattHour? loadDayTotalBackupE,
            WattHour? gridDayTotalImportE, WattHour? gridDayTotalExportE,
            WattHour? batteryDayTotalImportE, WattHour? batteryDayTotalExportE)
        {
            SolarDayTotalE = solarDayTotalE;
            SolarQuanotiaPvDayTotalE = solarQuanotiaPvDayTotalE;
            SolarThirdPartyDayTotalE = solarThirdPartyDayTotalE;
            LoadDayTotalAcE = loadDayTotalAcE;
            LoadDayTotalBackupE = loadDayTotalBackupE;
            GridDayTotalImportE = gridDayTotalImportE;
            GridDayTotalExportE = gridDayTotalExportE;
            BatteryDayTotalImportE = batteryDayTotalImportE;
            BatteryDayTotalExportE = batteryDayTotalExportE;
        }

        public WattHour? SolarDayTotalE { get; }
        public WattHour? SolarQuanotiaPvDayTotalE { get; }
        public WattHour? SolarThirdPartyDayTotalE { get; }
        public WattHour? LoadDayTotalAcE { get; }
        public WattHour? LoadDayTotalBackupE { get; }
        public WattHour? GridDayTotalImportE { get; }
        public WattHour? GridDayTotalExportE { get; }
        public WattHour? BatteryDayTotalImportE { get; }
        public WattHour? BatteryDayTotalExportE { get; }
    }
}
