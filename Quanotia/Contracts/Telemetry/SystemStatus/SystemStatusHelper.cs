/*
 * Static helpers that read a SystemStatus snapshot: on-grid state, battery state of charge, a
 * battery summary chosen from several sources, daily energy totals, product model names and
 * battery firmware versions. BatterySoc relies on GetBatterySummary, which checks battery data in
 * a fixed order of precedence. GetDailyEnergyTotals turns each daily total into a WattHour value
 * scaled by WattHour.Kilo. Nothing here keeps state between calls.
 */
using System;
using System.Globalization;
using System.Linq;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using Quanotia.Dashboard;
#pragma warning disable 1591

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public static class SystemStatusHelper
    {
        /// <summary>
        /// Returns false when the status or its grid section is null; every grid status other than
        /// Disconnected counts as on-grid.
        /// </summary>
        public static bool IsOnGrid(SystemStatus status)
        {
            return status?.Grid != null && status.Grid.Status != GridStatusValue.Disconnected;
        }

        /// <summary>
        /// Returns 0 when status is null or the summary has no SoC value.
        /// </summary>
        public static double BatterySoc(SystemStatus status)
        {
            return GetBatterySummary(status)?.SoC ?? 0;
        }

        /// <summary>
        /// Null or empty input is returned unchanged. A model starting with "?" becomes the name of
        /// the Unknown hardware model, and any other model passes through as is.
        /// </summary>
        public static string QualifyProductModel(string productModel)
        {
            if (string.IsNullOrEmpty(productModel))
            {
                return productModel;
            }

            return productModel.StartsWith("?",  StringComparison.InvariantCulture) ? HardwareConfigurations.HardwareModel.Unknown.ToString() : productModel;
        }

        /// <summary>
        /// The checks run in order and the first match wins. A disconnected or disabled battery
        /// wins over everything else. Next comes BMS data, taken when the inverter has no battery
        /// measurements or BMSComms is true. After that come the inverter's own measurements. Only
        /// a null sys returns null; if no battery data exists at all, the result is a new
        /// Disconnected battery.
        /// </summary>
        public static BatteryStatus GetBatterySummary(SystemStatus sys)
        {
            if (sys == null)
            {
                return null;
            }

            // Return what we know about a battery that Ross tells us is offine or not connected
            if (sys.Battery != null && (sys.Battery.Status == BatteryStatusValue.Disconnected || sys.Battery.Status == BatteryStatusValue.Disabled))
            {
                return sys.Battery.Clone() as BatteryStatus;
            }

            // Use the direct details read from the BMS if there are no inverter battery measurements or the OB comm says the BMS is connected
            if (sys.Battery != null && (sys.Inverter?.BatteryMeasurements == null || (sys.OuijaBoard?.BMSComms ?? false)))
            {
                return sys.Battery.Clone() as BatteryStatus;
            }

            // otherwise, return the battery measurements from the inverter
            if (sys.Inverter?.BatteryMeasurements != null)
            {
                return sys.Inverter.BatteryMeasurements.Clone() as BatteryStatus;
            }
            
            // If all else fails, return a battery that is offline
            return new BatteryStatus() {Status = BatteryStatusValue.Disconnected};

        }

        /// <summary>
        /// status must not be null: several lines below read status.PV and similar members without
        /// a null check.
        /// </summary>
        public static DailyEnergyTotals GetDailyEnergyTotals(SystemStatus status)
        {
            var pvTdGeneration = (status.PV?.DayTotalE ?? null) != null ? Convert.ToDecimal(status.PV?.DayTotalE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?) null;
            var thirdPartyInverterTdGeneration = (status.ThirdPartyInverter?.DayTotalE ?? null) != null ? Convert.ToDecimal(status.ThirdPartyInverter?.DayTotalE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?)null;

            // The sum is set when either source has a value. Convert.ToDecimal turns a null total
            // into 0, so PV 2.5 with no third-party total gives 0 + 2.5, scaled by WattHour.Kilo.
            Units.WattHour? todaysGeneration = (status.ThirdPartyInverter?.DayTotalE != null || status?.PV?.DayTotalE != null) ? Convert.ToDecimal(status.ThirdPartyInverter?.DayTotalE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo +
                                               Convert.ToDecimal(status.PV?.DayTotalE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?)null;

            var todaysConsumption = (status.ACLoad?.DayTotalE ?? null) != null ? Convert.ToDecimal(status.ACLoad?.DayTotalE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?)null;

            var todaysBackupConsumption = (status.BackupLoad?.DayTotalE ?? null) != null ? Convert.ToDecimal(status.BackupLoad?.DayTotalE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?)null;

            var dayTotalImport = (status.Grid?.DayTotalImportE ?? null) != null ? Convert.ToDecimal(status.Grid?.DayTotalImportE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?)null;

            var dayTotalExport = (status.Grid?.DayTotalExportE ?? null) != null ? Convert.ToDecimal(status.Grid?.DayTotalExportE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?) null;

            // Battery charge and discharge totals come only from the inverter's battery
            // measurements. They stay null when those measurements are absent, even if the battery
            // section holds data.
            var batteryChargeTdEnergy = (status.Inverter?.BatteryMeasurements?.DayTotalInputE ?? null) != null ? Convert.ToDecimal(status.Inverter.BatteryMeasurements.DayTotalInputE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?)null;
            var batteryDischargeTdEnergy = (status.Inverter?.BatteryMeasurements?.DayTotalOutputE ?? null) != null ? Convert.ToDecimal(status.Inverter.BatteryMeasurements.DayTotalOutputE, CultureInfo.InvariantCulture) * Units.WattHour.Kilo : (Units.WattHour?)null;
            
            return new DailyEnergyTotals(todaysGeneration, pvTdGeneration, thirdPartyInverterTdGeneration, todaysConsumption, todaysBackupConsumption, dayTotalImport, dayTotalExport, batteryChargeTdEnergy, batteryDischargeTdEnergy);

        }

        /// <summary>
        /// Returns null for empty or unparsable input. A comma-separated form is read from its
        /// first field. A string with no dot becomes MAJOR.0, so "5" gives 5.0. Any other string
        /// goes to Version.TryParse.
        /// </summary>
        public static Version ParseBatteryFirmware(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return null;
            }

            s = s.Trim();

            // Allow from the Parsing V vxx
            s = s.Replace("v", "");

            // Simplify FW version to major.minor
            // 2nd Gen shows as vMAJOR,MINOR,ITER
            if (s.Contains(","))
            {
                string[] fields = s.Split(',');
                short firstField = -1;
                if (!short.TryParse(fields[0], out firstField))
                {
                    return null;   
                }

                // A first field of exactly 9 is treated as a special case and gives 0.9, skipping
                // the byte split below.
                if (firstField == 9)
                {
                    return new Version(0, 9);
                }
          
                // The high byte of the first field is the major version and the low byte is the
                // minor. For example, "258,3,1" gives 0x0102, which becomes 1.2.
                Int16 ver_Major = (byte)(firstField >> 8);
                Int16 ver_Minor = (byte)(firstField & 0xff);

                return new Version(ver_Major, ver_Minor);
                
            }

            if (!s.Contains("."))
            {
                int majorVersion;
                if (int.TryParse(s, out majorVersion))
                {
                    return new Version(majorVersion, 0);
                }
                
                return null;
            }

            if (Version.TryParse(s, out var ver))
            {
                return ver;
            }

            return null;

        }
    }
}
