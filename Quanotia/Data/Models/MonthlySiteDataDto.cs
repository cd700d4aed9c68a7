/*
 * Holds one month of site energy data. It has totals in WattHour, daily averages, and daily maxima
 * and minima as plain ints. It also keeps an adjusted count per quantity, the number of days in
 * the month and with data, and the first and last days with data. The constructor sets every
 * field; LocalDate and the four main totals also have public setters, while the rest are
 * read-only. ToString writes every field on its own line, and the debugger display reuses that
 * text.
 */
using System.Diagnostics;
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    [DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
    public class MonthlySiteDataDto
    {
        /// <summary>
        /// Parameters take sold before bought, but the properties are assigned by name below. Both
        /// are WattHour, so swapped arguments at a call site compile without error.
        /// </summary>
        public MonthlySiteDataDto(LocalDate localDate, WattHour? generationWh, WattHour soldWh, WattHour boughtWh,
            WattHour usageWh, WattHour? batteryChargedWh, WattHour? batteryDischargedWh,
            WattHour averageDailyGenerationWh, WattHour averageDailySoldWh, WattHour averageDailyBoughtWh,
            WattHour averageDailyUsageWh, int maxDailyGenerationWh, int maxDailySoldWh, int maxDailyBoughtWh,
            int maxDailyUsageWh, int minDailyGenerationWh, int minDailySoldWh, int minDailyBoughtWh, int minDailyUsageWh,
            int generationAdjustedCount, int soldAdjustedCount, int boughtAdjustedCount, int usageAdjustedCount,
            int batteryChargedAdjustedCount, int batteryDischargedAdjustedCount, int daysInMonth, int daysWithData,
            LocalDate? firstDayWithData, LocalDate? lastDayWithData)
        {
            LocalDate = localDate;
            GenerationWh = generationWh;
            BoughtWh = boughtWh;
            SoldWh = soldWh;
            UsageWh = usageWh;
            BatteryChargedWh = batteryChargedWh;
            BatteryDischargedWh = batteryDischargedWh;
            AverageDailyGenerationWh = averageDailyGenerationWh;
            AverageDailySoldWh = averageDailySoldWh;
            AverageDailyBoughtWh = averageDailyBoughtWh;
            AverageDailyUsageWh = averageDailyUsageWh;
            MaxDailyGenerationWh = maxDailyGenerationWh;
            MaxDailySoldWh = maxDailySoldWh;
            MaxDailyBoughtWh = maxDailyBoughtWh;
            MaxDailyUsageWh = maxDailyUsageWh;
            MinDailyGenerationWh = minDailyGenerationWh;
            MinDailySoldWh = minDailySoldWh;
            MinDailyBoughtWh = minDailyBoughtWh;
            MinDailyUsageWh = minDailyUsageWh;
            GenerationAdjustedCount = generationAdjustedCount;
            SoldAdjustedCount = soldAdjustedCount;
            BoughtAdjustedCount = boughtAdjustedCount;
            UsageAdjustedCount = usageAdjustedCount;
            BatteryChargedAdjustedCount = batteryChargedAdjustedCount;
            BatteryDischargedAdjustedCount = batteryDischargedAdjustedCount;
            DaysInMonth = daysInMonth;
            DaysWithData = daysWithData;
            FirstDayWithData = firstDayWithData;
            LastDayWithData = lastDayWithData;
        }

        /// <summary>
        /// LocalDate, GenerationWh, BoughtWh, SoldWh and UsageWh can be replaced after
        /// construction. The averages, extremes and counts set alongside them are not recomputed
        /// when that happens.
        /// </summary>
        public LocalDate LocalDate { get; set; }
        /// <summary>
        /// Generation is nullable, but sold, bought and usage are not, so only generation can be
        /// absent.
        /// </summary>
        public WattHour? GenerationWh { get; set; }
        public WattHour BoughtWh { get; set; }
        public WattHour SoldWh { get; set; }
        public WattHour UsageWh { get; set; }
        /// <summary>
        /// The battery totals are nullable like generation, but unlike it they are get-only.
        /// </summary>
        public WattHour? BatteryChargedWh { get; }
        public WattHour? BatteryDischargedWh { get; }
        public WattHour AverageDailyGenerationWh { get; }
        public WattHour AverageDailySoldWh { get; }
        public WattHour AverageDailyBoughtWh { get; }
        public WattHour AverageDailyUsageWh { get; }
        /// <summary>
        /// The maxima and minima are plain non-nullable ints, not WattHour, so they carry no unit
        /// type and always hold some number. Battery quantities have no average, maximum or minimum
        /// here.
        /// </summary>
        public int MaxDailyGenerationWh { get; }
        public int MaxDailySoldWh { get; }
        public int MaxDailyBoughtWh { get; }
        public int MaxDailyUsageWh { get; }
        public int MinDailyGenerationWh { get; }
        public int MinDailySoldWh { get; }
        public int MinDailyBoughtWh { get; }
        public int MinDailyUsageWh { get; }
        /// <summary>
        /// There is one adjusted count for each of the six quantities, battery charged and
        /// discharged included.
        /// </summary>
        public int GenerationAdjustedCount { get; }
        public int SoldAdjustedCount { get; }
        public int BoughtAdjustedCount { get; }
        public int UsageAdjustedCount { get; }
        public int BatteryChargedAdjustedCount { get; }
        public int BatteryDischargedAdjustedCount { get; }
        /// <summary>
        /// Nothing checks that DaysWithData is at most DaysInMonth, or that the first and last days
        /// fall inside LocalDate's month.
        /// </summary>
        public int DaysInMonth { get; }
        public int DaysWithData { get; }
        public LocalDate? FirstDayWithData { get; }
        public LocalDate? LastDayWithData { get; }

        public override string ToString()
        {
            // Each entry is Name=value followed by a comma and a CRLF. A null nullable value
            // prints as empty, for example "GenerationWh=," for a month without generation. The
            // final }}} closes the LastDayWithData hole and then writes one literal closing brace.
            return $"{nameof(LocalDate)}={LocalDate}," +
                   $"\r\n{nameof(GenerationWh)}={GenerationWh}," +
                   $"\r\n{nameof(BoughtWh)}={BoughtWh}," +
                   $"\r\n{nameof(SoldWh)}={SoldWh}," +
                   $"\r\n{nameof(UsageWh)}={UsageWh}," +
                   $"\r\n{nameof(BatteryChargedWh)}={BatteryChargedWh}," +
                   $"\r\n{nameof(BatteryDischargedWh)}={BatteryDischargedWh}," +
                   $"\r\n{nameof(AverageDailyGenerationWh)}={AverageDailyGenerationWh}," +
                   $"\r\n{nameof(AverageDailySoldWh)}={AverageDailySoldWh}," +
                   $"\r\n{nameof(AverageDailyBoughtWh)}={AverageDailyBoughtWh}," +
                   $"\r\n{nameof(AverageDailyUsageWh)}={AverageDailyUsageWh}," +
                   $"\r\n{nameof(MaxDailyGenerationWh)}={MaxDailyGenerationWh}," +
                   $"\r\n{nameof(MaxDailySoldWh)}={MaxDailySoldWh}," +
                   $"\r\n{nameof(MaxDailyBoughtWh)}={MaxDailyBoughtWh}," +
                   $"\r\n{nameof(MaxDailyUsageWh)}={MaxDailyUsageWh}," +
                   $"\r\n{nameof(MinDailyGenerationWh)}={MinDailyGenerationWh}," +
                   $"\r\n{nameof(MinDailySoldWh)}={MinDailySoldWh}," +
                   $"\r\n{nameof(MinDailyBoughtWh)}={MinDailyBoughtWh}," +
                   $"\r\n{nameof(MinDailyUsageWh)}={MinDailyUsageWh}," +
                   $"\r\n{nameof(GenerationAdjustedCount)}={GenerationAdjustedCount}," +
                   $"\r\n{nameof(SoldAdjustedCount)}={SoldAdjustedCount}," +
                   $"\r\n{nameof(BoughtAdjustedCount)}={BoughtAdjustedCount}," +
                   $"\r\n{nameof(UsageAdjustedCount)}={UsageAdjustedCount}," +
                   $"\r\n{nameof(BatteryChargedAdjustedCount)}={BatteryChargedAdjustedCount}," +
                   $"\r\n{nameof(BatteryDischargedAdjustedCount)}={BatteryDischargedAdjustedCount}," +
                   $"\r\n{nameof(DaysInMonth)}={DaysInMonth}," +
                   $"\r\n{nameof(DaysWithData)}={DaysWithData}," +
                   $"\r\n{nameof(FirstDayWithData)}={FirstDayWithData}," +
                   $"\r\n{nameof(LastDayWithData)}={LastDayWithData}}}";
        }

        /// <summary>
        /// Because this reuses ToString, the debugger shows the full multi-line listing.
        /// </summary>
        private string GetDebuggerDisplay()
        {
            return ToString();
        }
    }
}
