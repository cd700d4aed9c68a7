using System.Diagnostics;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Schema of Quanotia.AzureReduction.json. Can be updated via RTSM.
    ///
    /// This deletes a block of entities from a single table (database shard)
    /// in Azure storage and will help to reduce database size.
    /// </summary>
    public class AzureReductionSetting
    {
        /// <summary>
        /// Enabled or disabled? default is disabled.
        /// </summary>
        public bool Enabled { get; set; } = false;

        /// <summary>
        /// Process records that are older than x days. Default is one year.
        /// </summary>
        public int ProcessRecordsOlderThanXDays { get; set; } = 365;

        /// <summary>
        /// (Inclusive) Process records that are newer than X days. Optional.
        /// </summary>
        public int? ProcessRecordsNewerThanYDays { get; set; } = null;

        /// <summary>
        /// Clear out all entitles in timerange. Default is to avoid full deletes.
        /// </summary>
        public bool DeleteAllEntitiesInRange { get; set; } = false;

        /// <summary>
        /// Ross telemetry sent officially every 15 minutes. Clear anything older. Default is off.
        /// </summary>
        public bool ClearRossTelemetry { get; set; } = false;

        /// <summary>
        /// Useful for non-production environments. 1 is off, otherwise keep every nth minute of telemetry. Delete records where the minuteOfEpoch modulo is not zero for the given value of n
        /// </summary>
        public int OnlyKeepEveryNthMinuteOfTelemetry { get; set; } = 1;

        /// <summary>
        /// Comma-delimited list of serial numbers that should not execute delete
        /// operations. Useful for walnut house.
        /// </summary>
        public string SkipProcessingFor { get; set; } = "SN0001, SN0002";

        /// <summary>
        /// Default is 10. Peak usage would be 10*6 (60 CPUs for processing)
        /// </summary>
        public int MaxParallelism { get; set; } = 10;

        /// <summary>
        /// Smaller batches reduce lock contention. Default is 100.
        /// </summary>
        public int DbBatchSize { get; set; } = 100;

        /// <summary>
        /// Funtion time-limit is 10mins. Consider how many serial numbers should be processed in one function.
        /// Default is 30 days.
        /// </summary>
        public int MaxDaysForSerialNumberChunks { get; set; } = 30;
    }
}
