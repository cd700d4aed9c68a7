/*
 * Synchronous reads and writes of product aggregates and per-battery aggregates keyed by local
 * date and serial number, plus the latest system status for a serial.
 */
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Data.Models;
using System;
using System.Collections.Generic;

namespace Quanotia.Data
{
    public interface IBatchTelemetryRepository
    {
        ProductAggregateModel GetProductAggregate(DateTime localDate, string serialNumber);
        ProductAggregateModel CreateOrUpdateProductAggregate(ProductAggregateModel aggregate);
        List<ProductBatteryAggregateModel> GetProductBatteryAggregate(DateTime localTime, string serialNumber);
        void CreateOrUpdateProductBatteryAggregate(List<ProductBatteryAggregateModel> batteryList);
        SystemStatus GetLatestSystemStatusFastTrusted(string serialNumber);

        /// <summary>
        /// Obsolete without the error flag, so callers still compile but get a warning.
        /// </summary>
        [Obsolete("Only for Rosses <= 2.3")]
        RossDeviceTelemetry GetLatestRossDeviceTelemetryFromDb(string consumerId, string serialNumber);

    }

}
