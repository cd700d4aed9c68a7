/*
 * Holds one device's daily summary as mutable properties: peak powers with when each occurred,
 * running energy totals, and per-day energy figures. Apart from the identifiers and dates, every
 * value is nullable, so a missing reading stays distinct from zero. Each peak is paired with a UTC
 * and a local timestamp, and several totals carry a flag recording whether the value was
 * calculated. The class holds no logic, so whatever fills it must keep these pairs consistent.
 */
using System;
using NodaTime;

namespace Quanotia.Data.Models
{
    public class ProductAggregateModel
    {
        /// <summary>
        /// Each new instance gets a fresh random identifier unless a caller or loader overwrites it
        /// through the setter.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        public string DeviceId { get; set; }
        /// <summary>
        /// Local date the aggregate covers, stored as a full DateTime, so any time-of-day part is
        /// kept exactly as assigned.
        /// </summary>
        public DateTime DateLocal { get; set; }
        
        public string SerialNumber { get; set; }
        
        /// <summary>
        /// Each peak group stores the value plus its local and UTC moments, which are set
        /// separately; nothing here converts one into the other.
        /// </summary>
        public decimal? ACLoadDayMaxP { get; set; }
        public DateTime? ACLoadDayMaxPTimestampLocal { get; set; }
        public DateTime? ACLoadDayMaxPTimestampUtc { get; set; }

        public decimal? BackupLoadDayMaxP { get; set; }
        public DateTime? BackupLoadDayMaxPTimestampLocal { get; set; }
        public DateTime? BackupLoadDayMaxPTimestampUtc { get; set; }

        public decimal? GridDayMaxInputP { get; set; }
        public DateTime? GridDayMaxInputPTimestampUtc { get; set; }
        public DateTime? GridDayMaxInputPTimestampLocal { get; set; }

        /// <summary>
        /// Names such as GridDayMaxOuputP are spelled exactly as declared, and anything binding to
        /// them by name must match that spelling.
        /// </summary>
        public decimal? GridDayMaxOuputP { get; set; }
        public DateTime? GridDayMaxOuputPTimestampUtc { get; set; }
        public DateTime? GridDayMaxOuputPTimestampLocal { get; set; }

        public decimal? BatteryMeasurementsDayMaxInputP { get; set; }
        public DateTime? BatteryMeasurementsDayMaxInputPTimestampUtc { get; set; }
        public DateTime? BatteryMeasurementsDayMaxInputPTimestampLocal { get; set; }

        public decimal? BatteryMeasurementsDayMaxOutputP { get; set; }
        public DateTime? BatteryMeasurementsDayMaxOutputPTimestampUtc { get; set; }
        public DateTime? BatteryMeasurementsDayMaxOutputPTimestampLocal { get; set; }
        
        /// <summary>
        /// ETotalSell in Kw/h
        /// Partic to
        /// http://www.sunspec.org/wp-content/uploads/2016/09/SunSpecInformationModelSpecification_12022016.pdf_V1.1.pdf
        /// </summary>
        public decimal? ETotalSell { get; set; }
        /// <summary>
        /// These timestamps accompany the sell total but do not share its ETotalSell prefix, so
        /// trace them by their exact names.
        /// </summary>
        public DateTime? BandESellTimestampLocal { get; set; }
        public DateTime? BandETimestampUtc { get; set; }
        /// <summary>
        /// A nullable flag has three states, and null (never set) is distinct from false; every
        /// Calculated flag below works the same way.
        /// </summary>
        public bool? ETotalSellCalculated { get; set; }
        
        
        /// <summary>
        /// ETotalBuy in Kw/h
        /// partic to
        /// http://www.sunspec.org/wp-content/uploads/2016/09/SunSpecInformationModelSpecification_12022016.pdf_V1.1.pdf
        /// </summary>
        public decimal? ETotalBuy { get; set; }
        public bool? ETotalBuyCalculated { get; set; }

        /// <summary>
        /// Total boss up in a 24 time period.
        /// </summary>
        public decimal? ETotalLoad { get; set; }
        public DateTime? BandBTimestampUtc { get; set; }
        public DateTime? BandBTimestampLocal { get; set; }
        public bool? ETotalLoadCalculated { get; set; }
        
        /// <summary>
        /// EPvTotal in Kw/h
        /// Partic to
        /// http://www.sunspec.org/wp-content/uploads/2016/09/SunSpecInformationModelSpecification_12022016.pdf_V1.1.pdf
        /// </summary>
        public decimal? EPvTotal { get; set; }
        public bool? EPvTotalCalculated { get; set; }
        
        /// <summary>
        /// /// EGridTotal = ETotalSell - ETotalBuy
        /// </summary>
        public decimal? EGridTotal { get; set; }
        public bool? EGridTotalCalculated { get; set; }
        
        /// <summary>
        /// The ForToday values are separate fields beside the running totals; no property derives
        /// one from the other.
        /// </summary>
        public decimal? ETotalSellForToday { get; set; }
        public decimal? ETotalBuyForToday { get; set; }
        public DateTime? BandBForTodayTimestampUtc { get; set; }
        public DateTime? BandBForTodayTimestampLocal { get; set; }
        public decimal? ETotalLoadForToday { get; set; }
        public decimal? EPvTotalForToday { get; set; }
        public decimal? EGridTotalForToday { get; set; }
        public DateTime? BandEForTodayTimestampUtc { get; set; }
        public DateTime? BandEForTodayTimestampLocal { get; set; }
        
        /// <summary>
        /// ETotalBatteryCharge in Kw/h
        /// Partic to
        /// http://www.sunspec.org/wp-content/uploads/2016/09/SunSpecInformationModelSpecification_12022016.pdf_V1.1.pdf
        /// </summary>
        public decimal? ETotalBatteryCharge { get; set; }
        public bool? ETotalBatteryChargeCalculated { get; set; }
        public decimal? ETotalBatteryChargeForToday { get; set; }
        
        /// <summary>
        /// ETotalBatteryDischarge in Kw/h
        /// Partic to
        /// http://www.sunspec.org/wp-content/uploads/2016/09/SunSpecInformationModelSpecification_12022016.pdf_V1.1.pdf
        /// </summary>
        public decimal? ETotalBatteryDischarge { get; set; }
        public bool? ETotalBatteryDischargeCalculated { get; set; }
        public decimal? ETotalBatteryDischargeForToday { get; set; }
        
        /// <summary>
        /// Battery battery cell voltage measurements used to tune BMS.
        /// Value is the average measurements (minus highest and lowest)
        /// </summary>
        public decimal? BatteryMeasurementsHighestMinCellVoltageWhileIdle { get; set; } 
        
        /// <summary>
        /// Read once from NodaTime's system clock at construction as a Utc-kind DateTime; setting
        /// other properties does not update it, so callers must refresh it themselves.
        /// </summary>
        public DateTime LastModifiedDateUtc { get; set; } = SystemClock.Instance.GetCurrentInstant().ToDateTimeUtc();
    }
}
