using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Tracks background job runs and where each device stands for each job.
    /// </summary>
    public interface IQuanotiaJobHistoryRepository
    {
        Task<QuanotiaJobHistory> GetLatestJobHistoryAsync(QuanotiaJobs job);
        Task<List<QuanotiaJobHistory>> GetStorageReductionJobsAsync();
        Task AddUpdateJobSettingsAndLatestAsync(string settings, QuanotiaJobs job);
        Task AddUpdateLatestJobHistoryAsync(QuanotiaJobs job);

        /// <summary>
        /// Gets a number of devices that are ready for job processing that need processing still for the supplied stage of 'job'
        /// </summary>
        /// <param name="processDateUtc">The cut off for deciding which device to process (checks if the time of the process state is BEFORE this time)</param>
        /// <param name="batchSize">How many devices to process</param>
        Task<List<ProductProcessingState>> GetDevicesReadyForJobProcessing(QuanotiaJobs job, DateTime processDateUtc, int batchSize, CancellationToken cancellationToken);

        /// <summary>
        /// Record tracking dates after processing a batch, or the same devices can be picked again
        /// by the cutoff query.
        /// </summary>
        Task SetDeviceJobProcessTrackingDates(QuanotiaJobs job, List<ProductProcessingState> processingStates);
    }
}
