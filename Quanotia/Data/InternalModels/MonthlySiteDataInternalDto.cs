/*
 * Holds one month of site energy figures: totals, daily averages, daily maxima and minima,
 * adjusted-value counts per flow, day counts, and the first and last day. The constructor turns
 * the year and month into the first day of that month. It wraps the totals and averages in
 * WattHour, while maxima, minima and counts stay plain ints. ToString lists every figure on its
 * own line and also feeds the debugger display.
 */
using System;
using System.Diagnostics;
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// The nq format shows the GetDebuggerDisplay text in the debugger without surrounding quotes.
    /// </summary>
    [DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
    public class MonthlySiteDataInternalDto
    {
        /// <summary>
        /// Every figure is a positional int in the order generation, sold, bought, usage. Swapping
        /// sold and bought at a call site still compiles and silently mixes them up, so named
        /// arguments are safer.
        /// </summary>
        public MonthlySiteDataInternalDto(int year, int month, int generationWh, int soldWh, int boughtWh, int usageWh, 
            int batteryChargedWh, int batteryDischargedWh,
            int averageDailyGenerationWh, int averageDailySoldWh, int averageDailyBoughtWh, int averageDailyUsageWh, 
            int maxDailyGenerationWh, int maxDailySoldWh, int maxDailyBoughtWh, int maxDailyUsageWh, 
            int minDailyGenerationWh, int minDailySoldWh, int minDailyBoughtWh, int minDailyUsageWh, 
            int generationAdjustedCount, int soldAdjustedCount, int boughtAdjustedCount, int usageAdjustedCount,
            int batteryChargedAdjustedCount, int batteryDischargedAdjustedCount,
            int daysInMonth, int daysWithData,
            DateTime firstDay, DateTime lastDay)
        {
            // A zero year or month yields LocalDate.MinIsoValue. Without this check, month zero
            // would make the NodaTime LocalDate constructor throw.
            if (month == 0 || year == 0)
            {
                this.LocalDate = LocalDate.MinIsoValue;
            }
            else
            {
                // Pins the date to day one, so month 7 of year Y gives July 1 of Y. A month
                // outside 1 to 12 still throws here.
                this.LocalDate = new LocalDate(year, month, 1);
            }
            
            // Totals and, below, averages become WattHour values through an explicit cast from
            // int.
            this.GenerationWh = (WattHour)generationWh;
            this.BoughtWh = (WattHour)boughtWh;
            this.SoldWh = (WattHour)soldWh;
            this.UsageWh = (WattHour)usageWh;
            this.BatteryChargedWh = (WattHour)batteryChargedWh;
            this.BatteryDischargedWh = (WattHour)batteryDischargedWh;
            

            this.AverageDailyGenerationWh = (WattHour)averageDailyGenerationWh;
            this.AverageDailySoldWh = (WattHour)averageDailySoldWh;
            this.AverageDailyBoughtWh = (WattHour)averageDailyBoughtWh;
            this.AverageDailyUsageWh = (WattHour)averageDailyUsageWh;

            // Maxima and minima keep the raw int Wh value without WattHour wrapping, so consumers
            // handle them as plain numbers.
            MaxDailyGenerationWh = maxDailyGenerationWh;
            MaxDailySoldWh = maxDailySoldWh;
            MaxDailyBoughtWh = maxDailyBoughtWh;
            MaxDailyUsageWh = maxDailyUsageWh;

            MinDailyGenerationWh = minDailyGenerationWh;
            MinDailySoldWh = minDailySoldWh;
            MinDailyBoughtWh = minDailyBoughtWh;
            MinDailyUsageWh = minDailyUsageWh;

            // Counts of adjusted values per flow. Battery flows have counts here but no average,
            // maximum or minimum.
            GenerationAdjustedCount = generationAdjustedCount;
            SoldAdjustedCount = soldAdjustedCount;
            BoughtAdjustedCount = boughtAdjustedCount;
            UsageAdjustedCount = usageAdjustedCount;
            BatteryChargedAdjustedCount = batteryChargedAdjustedCount;
            BatteryDischargedAdjustedCount = batteryDischargedAdjustedCount;

            // DaysInMonth and DaysWithData are stored as given. Nothing here checks them against
            // each other or against FirstDay and LastDay.
            DaysInMonth = daysInMonth;
            DaysWithData = daysWithData;
            FirstDay = firstDay;
            LastDay = lastDay;
        }
        
        /// <summary>
        /// Only LocalDate and the four main totals have setters, so callers can replace them after
        /// construction. Battery totals and all other figures are fixed once built.
        /// </summary>
        public LocalDate LocalDate { get; set; }
        public WattHour GenerationWh { get; set; }
        public WattHour BoughtWh { get; set; }
        public WattHour SoldWh { get; set; }
        public WattHour UsageWh { get; set; }
        public WattHour BatteryChargedWh { get; }
        public WattHour BatteryDischargedWh { get; }
        
        public WattHour AverageDailyGenerationWh { get; }
        public WattHour AverageDailySoldWh { get; }
        public WattHour AverageDailyBoughtWh { get; }
        public WattHour AverageDailyUsageWh { get; }

        public int MaxDailyGenerationWh { get; }
        public int MaxDailySoldWh { get; }
        public int MaxDailyBoughtWh { get; }
        public int MaxDailyUsageWh { get; }

        public int MinDailyGenerationWh { get; }
        public int MinDailySoldWh { get; }
        public int MinDailyBoughtWh { get; }
        public int MinDailyUsageWh { get; }

        public int GenerationAdjustedCount { get; }
        public int SoldAdjustedCount { get; }
        public int BoughtAdjustedCount { get; }
        public int UsageAdjustedCount { get; }
        public int BatteryChargedAdjustedCount { get; }
        public int BatteryDischargedAdjustedCount { get; }

        public int DaysInMonth { get; }
        public int DaysWithData { get; }
        public DateTime FirstDay { get; }
        public DateTime LastDay { get; }

        /// <summary>
        /// Writes each figure as Name=value on its own CRLF-separated line, which makes the
        /// debugger text multi-line.
        /// </summary>
        public override string ToString()
        {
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
                   $"\r\n{nameof(FirstDay)}={FirstDay}," +
                   $"\r\n{nameof(LastDay)}={LastDay}" +
                   "}";
        }

        /// <summary>
        /// Private hook named by the DebuggerDisplay attribute. It reuses ToString so that both
        /// views stay identical.
        /// </summary>
        private string GetDebuggerDisplay()
        {
            return ToString();
        }
    }
}
