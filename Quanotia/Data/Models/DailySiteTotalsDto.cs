/*
 * Holds one site's energy totals for a single local date as an immutable object. Usage, sold,
 * bought and generation are always present, while the two battery values are nullable. Either
 * constructor can build it, and Empty gives a zero-filled day.
 */
using NodaTime;
using NodaTime.Text;

namespace Quanotia.Data.Models
{
    public class DailySiteTotalsDto
    {
        /// <summary>
        /// The date text is parsed with LocalDatePattern.Iso, which expects yyyy-MM-dd.
        /// GetValueOrThrow throws when parsing fails, so no object is built from unreadable date
        /// text.
        /// </summary>
        public DailySiteTotalsDto(string date, EnergyVal dailyUsage, EnergyVal dailySold, EnergyVal dailyBought, EnergyVal dailyGeneration, EnergyVal? dailyBatteryCharged, EnergyVal? dailyBatteryDischarged) 
            : this(LocalDatePattern.Iso.Parse(date).GetValueOrThrow(), dailyUsage, dailySold, dailyBought, dailyGeneration, dailyBatteryCharged, dailyBatteryDischarged)
        {
        }

        public DailySiteTotalsDto(LocalDate date, EnergyVal dailyUsage, EnergyVal dailySold, EnergyVal dailyBought, EnergyVal dailyGeneration, EnergyVal? dailyBatteryCharged, EnergyVal? dailyBatteryDischarged)
        {
            Date = date;
            DailyUsage = dailyUsage;
            DailySold = dailySold;
            DailyBought = dailyBought;
            DailyGeneration = dailyGeneration;
            DailyBatteryCharged = dailyBatteryCharged;
            DailyBatteryDischarged = dailyBatteryDischarged;
        }

        public LocalDate Date { get; }
        public EnergyVal DailyUsage { get; }
        public EnergyVal DailySold { get; }
        public EnergyVal DailyBought { get; }
        public EnergyVal DailyGeneration { get; }
        public EnergyVal? DailyBatteryCharged { get; }
        public EnergyVal? DailyBatteryDischarged { get; }

        /// <summary>
        /// Usage, sold, bought and generation are 0 Wh and marked accurate, and both battery values
        /// are null rather than zero.
        /// </summary>
        public static DailySiteTotalsDto Empty(LocalDate date) => new DailySiteTotalsDto(date,new EnergyVal(0, true), new EnergyVal(0, true), new EnergyVal(0, true), new EnergyVal(0, true), default(EnergyVal?), default(EnergyVal?));
    }
}
