/*
 * Holds batch thresholds: a consumer user id, two time thresholds in seconds and five decimal
 * thresholds for today's PV, load, grid, battery charge and battery discharge totals.
 */
namespace Quanotia.Data.Models
{
    public class BatchProcessingConfiguration
    {
        /// <summary>
        /// Each access builds a new instance with an empty user id, zero for every other threshold,
        /// and a meter threshold of 30 seconds.
        /// </summary>
        public static BatchProcessingConfiguration Default => new BatchProcessingConfiguration(string.Empty, 0, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero,30);

        public BatchProcessingConfiguration(string ioTConsumerUserId, int dailyTotalThresholdInSeconds, decimal ePvTotalForTodayThreshold, decimal eTotalLoadForTodayThreshold, decimal eGridTotalForTodayThreshold, decimal eTotalBatteryChargeForTodayThreshold, decimal eTotalBatteryDischargeForTodayThreshold, int meterThresholdInSeconds)
        {
            // Only the user id is null-checked, and null throws ArgumentNullException. Numeric
            // thresholds are accepted unchecked, including zero or negative values.
            IoTConsumerUserId = ioTConsumerUserId ?? throw new System.ArgumentNullException("IoTConsumerUserId");
            DailyTotalThresholdInSeconds = dailyTotalThresholdInSeconds;
            EPvTotalForTodayThreshold = ePvTotalForTodayThreshold;
            ETotalLoadForTodayThreshold = eTotalLoadForTodayThreshold;
            EGridTotalForTodayThreshold = eGridTotalForTodayThreshold;
            ETotalBatteryChargeForTodayThreshold = eTotalBatteryChargeForTodayThreshold;
            ETotalBatteryDischargeForTodayThreshold = eTotalBatteryDischargeForTodayThreshold;

            MeterThresholdInSeconds = meterThresholdInSeconds;
        }
        public string IoTConsumerUserId { get; private set; }
        /// <summary>
        /// This property and the next three have public setters and can change after construction,
        /// unlike the get-only battery and meter thresholds.
        /// </summary>
        public int DailyTotalThresholdInSeconds { get; set; }
        public decimal EPvTotalForTodayThreshold { get; set; }
        public decimal ETotalLoadForTodayThreshold { get; set; }
        public decimal EGridTotalForTodayThreshold { get; set; }
        public decimal ETotalBatteryChargeForTodayThreshold { get;  }
        public decimal ETotalBatteryDischargeForTodayThreshold { get; }
        public int MeterThresholdInSeconds { get; }
    }
}
