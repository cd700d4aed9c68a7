/*
 * Holds one serial number's daily energy totals in kilowatt-hours as an IProductDailyCache,
 * keeping the day both as a DateTime and as a fixed-format string.
 */
using System;
using System.Globalization;
using Quanotia.Contracts.SiteSnapshot;

namespace Quanotia.Data.Models
{
    public class ProductDailyCacheModel : IProductDailyCache
    {
        #region Properties

        public string SerialNumber { get; set; }

        public string Date { get; set; }

        private DateTime time;
        /// <summary>
        /// The setter clears the Kind flag without shifting the clock value, so a UTC or local time
        /// is stored with the same ticks but marked Unspecified.
        /// </summary>
        public DateTime Time { get => time; set { time = DateTime.SpecifyKind(value, DateTimeKind.Unspecified); } }

        public double TotalConsumption { get; set; }

        public double TotalExport { get; set; }

        public double TotalImport { get; set; }

        public double TotalGeneration { get; set; }

        public double? BatteryChargedkWh { get; set; }

        public double? BatteryDischargedkWh { get; set; }
        #endregion

        #region Constructors
        public ProductDailyCacheModel()
        {
        }
        public ProductDailyCacheModel(string serialNumber, DateTime time, double totalConsumptionKwh, double totalExportKwh, double totalImportKwh, double totalGenerationKwh, double batteryChargedkWh, double batteryDischargedkWh)
        {
            this.SerialNumber = serialNumber;
            // Uses the invariant culture so the separators stay slashes on any machine, with a
            // two-digit day and month and a four-digit year; setting Time later does not refresh
            // this string.
            this.Date = time.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            this.Time = DateTime.SpecifyKind(time, DateTimeKind.Unspecified);
            this.TotalConsumption = totalConsumptionKwh;
            this.TotalExport = totalExportKwh;
            this.TotalImport = totalImportKwh;
            this.TotalGeneration = totalGenerationKwh;
            this.BatteryChargedkWh = batteryChargedkWh;
            this.BatteryDischargedkWh = batteryDischargedkWh;
        }
        #endregion
    }
}
