using System;

namespace Quanotia.Data.Models
{
    
    /// <summary>
    /// One battery pack's daily peaks, shaped like the unit model's battery fields.
    /// </summary>
    public class ProductBatteryAggregateModel
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string DeviceId { get; set; }
        public DateTime DateLocal { get; set; }
        
        public string SerialNumber { get; set; }
        /// <summary>
        /// Index defaults to 0, so an unset index reads the same as an explicit 0.
        /// </summary>
        public int Index { get; set; }
        
        public decimal? DayMaxInputP { get; set; }
        public DateTime? DayMaxInputPTimestampUtc { get; set; }
        public DateTime? DayMaxInputPTimestampLocal { get; set; }

        public decimal? DayMaxOutputP { get; set; }
        public DateTime? DayMaxOutputPTimestampUtc { get; set; }
        public DateTime? DayMaxOutputPTimestampLocal { get; set; }
        
        /// <summary>
        /// Battery battery cell voltage measurements used to tune BMS. 
        /// Value is the average measurements (minus highest and lowest)
        /// </summary>
        public decimal? HighestMinCellVoltageWhileIdle { get; set; }
    }
}
