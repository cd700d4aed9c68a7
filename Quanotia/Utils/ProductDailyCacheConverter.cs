/*
 * Copies a snapshot's daily energy totals into a daily cache, converting each to WattHour.Kilo as
 * a double.
 */
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Units;

namespace Quanotia.Utils
{
    public static class ProductDailyCacheConverter
    {
        public static void UpdateProductDailyCacheWithSnapshot(IProductDailyCache cache, IRbSmartHybridSnapshot siteModel)
        {
            cache.Time = siteModel.TimestampLocal.Value.LocalDateTime.ToDateTimeUnspecified();
            cache.TotalConsumption = siteModel.Site.LoadDayTotalEWh.AsDouble(WattHour.Kilo);
            cache.TotalExport = siteModel.Grid.DayTotalExportEWh.AsDouble(WattHour.Kilo);
            cache.TotalImport = siteModel.Grid.DayTotalImportEWh.AsDouble(WattHour.Kilo);
            // Generation adds any third-party inverter's daily energy. An absent third-party
            // inverter or energy store contributes 0, while Site, Grid and SolarArray must be
            // present.
            cache.TotalGeneration = siteModel.SolarArray.DayTotalEnergyWh.AsDouble(WattHour.Kilo) + (siteModel.ThirdPartyInverter?.DayTotalEnergyWh.AsDouble(WattHour.Kilo) ?? 0);
            cache.BatteryChargedkWh = (siteModel.EnergyStoreAsSeenByInverter?.DayTotalImportEWh.AsDouble(WattHour.Kilo)) ?? 0;
            cache.BatteryDischargedkWh = (siteModel.EnergyStoreAsSeenByInverter?.DayTotalExportEWh.AsDouble(WattHour.Kilo)) ?? 0;
        }
    }
}
