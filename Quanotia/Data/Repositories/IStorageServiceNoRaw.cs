using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.SystemStatus;

namespace Quanotia.Data.Repositories;


/// <summary>
/// Storage for device telemetry, read by serial number within epoch bounds.
/// </summary>
public interface IStorageServiceNoRaw
{
    /// <summary>
    /// Store the device and ross telemetry
    /// </summary>
    /// <param name="systemStatus">The de-serialised device telemetry</param>
    /// <param name="rossTelemetry">Ross telemetry as a Json string</param>
    List<string> SaveData(SystemStatus systemStatus, string rossTelemetry);

    /// <summary>
    /// Retrieve a list of device telemetry for a serial number between two epochs
    /// </summary>
    /// <param name="serialNumber">The serial number of site</param>
    /// <param name="startEpoch">Start time in epoch</param>
    /// <param name="endEpoch">End time in epoch</param>
    List<SystemStatus> GetDataInRange(string serialNumber, long startEpoch, long endEpoch); // pass in the start and end in timestamps

    /// <summary>
    /// This is the async counterpart of GetDataInRange and takes the same serial number and epoch
    /// bounds. Keep the two in step when changing either.
    /// </summary>
    Task<List<SystemStatus>> GetDataInRangeAsync(string serialNumber, long startEpoch, long endEpoch); // pass in the start and end in timestamps
    
    /// <summary>
    /// This takes the same serial number and epoch bounds as GetDataInRangeAsync but returns only a
    /// count.
    /// </summary>
    Task<int> GetCountInRangeAsync(string serialNumber, long startEpoch, long endEpoch); // pass in the start and end in timestamps

    Task<List<UnprocessedTelemetry>> GetDeviceTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch); // pass in the start and end in timestamps

    Task<List<RossTelemetry>> GetRossTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch); // pass in the start and end in timestamps

    /// <summary>
    /// Unlike the neighbouring point-in-time lookups, this returns a non-nullable string.
    /// </summary>
    Task<string> GetDeviceTelemetryAtAsync(string serialNumber, long epoch);

    Task<RossTelemetry?> GetRossTelemetryAtAsync(string serialNumber, long epoch);

    Task<SystemStatus?> GetSystemStatusAtAsync(string serialNumber, long epoch);

    /// <summary>
    /// This is the synchronous counterpart of GetSystemStatusAtAsync. Both may return null.
    /// </summary>
    SystemStatus? GetSystemStatusAt(string serialNumber, long epoch);

    string GetFakeConsumerValues(string serialNumber);
    string GetFakeConsumerLiveValues(string serialNumber);
}
