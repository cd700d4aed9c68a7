/*
 * Extends IBatchTelemetryRepository with async calls for batch telemetry processing. These cover a
 * time zone per serial, devices per edge id, and daily product caches keyed by serial and a local
 * date string. Reference and aggregate data are fetched for whole lists of ids, so one call serves
 * many devices. UpdateProduct and UpdateAggregates write paired lists together.
 */
using Quanotia.Data.Models;
using Quanotia.Data.Models.Telemetry;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quanotia.Data
{
    public interface IBatchTelemetryProcessorRepository : IBatchTelemetryRepository
    {
        Task<string> GetTimeZoneAsync(string serial);
        Task<List<DeviceModel>> GetDevicesForEdgeIdAsync(string edgeId);
        Task CreateOrUpdateDeviceAsync(DeviceModel device);
        Task<ProductDailyCacheModel> GetProductDailyCacheAsync(string serialNumber, string localDate);
        Task CreateOrUpdateProductDailyCacheAsync(ProductDailyCacheModel currentDailyValue);
        Task UpdateProduct(List<ProductModel> product, List<ProductDailyCacheModel> productDailyCache);
        Task<List<BatchReferenceData>> GetBatchReferenceDataAsync(List<DeviceAndEdgeIds> deviceAndEdgeIds);
        Task<AggregateModelDataResult> GetAggregateDataAsync(List<DeviceAndDateInfo> deviceAndDateInfo);
        Task UpdateAggregates(List<ProductBatteryAggregateModel> batteryAggregates, List<ProductAggregateModel> productAggregates);
    }
}
