/*
 * Async storage for device telemetry. It saves a system status with its raw Ross and device
 * telemetry strings and records unknown messages with device id and time. It reads back data for
 * one serial number, either across a range between two epoch values or at a single epoch,
 * returning system status, telemetries or Ross telemetry alone or paired.
 */
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.SystemStatus;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quanotia.Data
{
    public interface IStorageRepository
    {

        Task<List<string>> SaveTelemetryAsync(SystemStatus systemStatus, string rossTelemetry, string deviceTelemetry);

        Task SaveUnknownMessage(string deviceId, System.DateTime recordTime, string payload);

        Task<List<SystemStatus>> GetDataInRangeAsync(string serialNumber, long startEpoch, long endEpoch);

        Task<int> GetCountInRangeAsync(string serialNumber, long startEpoch, long endEpoch);


        Task<List<Telemetries>> GetTelemetriesInRangeAsync(string serialNumber, long startEpoch, long endEpoch);

        Task<List<SystemStatusWithTelemetry>> GetSystemStatusWithTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch);

        Task<List<(SystemStatus, RossTelemetry)>> GetSystemStatusAndRossTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch);

        Task<List<RossTelemetry>> GetRossTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch);

        Task<Telemetries> GetTelemetriesAtAsync(string serialNumber, long epoch);


        Task<RossTelemetry> GetRossTelemetryAtAsync(string serialNumber, long epoch);

        /// <summary>
        /// Returns Ross telemetry as a string, unlike GetRossTelemetryAtAsync, which returns the
        /// typed RossTelemetry for the same serial and epoch.
        /// </summary>
        Task<string> GetRawRossTelemetryAtAsync(string serialNumber, long epoch);

        Task<SystemStatus> GetSystemStatusAtAsync(string serialNumber, long epoch);
    }
}
