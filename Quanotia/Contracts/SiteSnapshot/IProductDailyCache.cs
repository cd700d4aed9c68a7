/*
 * Daily energy totals stamped with a time, all settable. The two battery kWh figures are nullable,
 * so a missing battery reading stays distinct from zero, while the other totals are always plain
 * doubles.
 */
using System;

namespace Quanotia.Contracts.SiteSnapshot
{
    public interface IProductDailyCache
    {
        DateTime Time { get; set; }

        double TotalConsumption { get; set; }

        double TotalExport { get; set; }

        double TotalImport { get; set; }

        double TotalGeneration { get; set; }

        double? BatteryChargedkWh { get; set; }

        double? BatteryDischargedkWh { get; set; }
    }
}
