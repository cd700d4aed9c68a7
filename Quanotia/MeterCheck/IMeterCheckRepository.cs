/*
 * Declares the asynchronous data access a meter check needs: reading settings, creating, fetching,
 * updating and cancelling runs by serial number or long run id, and reading a device's latest
 * system status and device twin data.
 */
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quanotia.MeterCheck
{
    public interface IMeterCheckRepository
    {
		Task<MeterCheckSettings> GetSettings();

		Task<bool> HasExistingRun(string serialNumber);

		/// <summary>
		/// Returns a long, the same type as the run id taken by GetMeterCheckRun and CancelRun.
		/// </summary>
		Task<long> AddNewMeterCheckRun(MeterCheckRun mcRun);

		Task<MeterCheckRun> GetMeterCheckRun(long mcRunId);

		Task<List<MeterCheckRun>> GetLatestMeterCheckRuns(string serialNumber, int howMany);

		Task<MeterCheckRun> GetLatestMeterCheckRun(string serialNumber);

		Task<IEnumerable<MeterCheckRun>> GetRunsReadyForNextStep(DateTime nowUtc);

		Task UpdateMeterCheckRun(MeterCheckRun mcRun);

		Task<SystemStatus> GetLatestSystemStatusTrustedAsync(string serialNumber);

		Task<DeviceTwinDiagDto> GetRossLatestDeviceTwinTrustedAsync(string serialNumber);

		Task CancelRun(long mcRunId);
    }
}
