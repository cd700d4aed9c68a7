/*
 * Contract for health and device metrics. It runs health metric processing, pages its telemetry,
 * reads error mappings and raw metric telemetry, and finds last-online records by user or by
 * serial number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quanotia.Contracts.Metrics;
using Quanotia.Data.Models;

namespace Quanotia.Data
{
    public interface IMetricsRepository
    {
        Task ExecuteHealthMetricsAsync();

        Task<List<MetricsTelemetryModel>> QueryHealthMetricsAsync(int pageIndex, int pageSize);

        Task<List<ErrorMappingModel>> GetAllErrorMappingsAsync();

        Task<List<MetricTelemetry>> QueryMetricsAsync();
        Task<List<LastOnlineModel>> QueryMetricsOnlineAsync(string userId);

        Task<List<LastOnlineModel>> QueryMetricsOnlineForSerialNumberAsync(string serialNumber);
    }
}
