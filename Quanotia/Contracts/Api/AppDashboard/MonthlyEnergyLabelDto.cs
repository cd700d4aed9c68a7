using Quanotia.Units;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// One month's energy with its label ("Current" or a short month name) and the daily average,
    /// minimum and maximum over the days that have data.
    /// </summary>
    public class MonthlyEnergyLabelDto
    {
        public MonthlyEnergyLabelDto(string label, WattHour energy, bool isAccurate, WattHour averageDaily,
            WattHour minDaily, WattHour maxDaily, int daysWithData, int daysInMonth)
        {
            Label = label;
            Energy = energy;
            IsAccurate = isAccurate;
            AverageDaily = averageDaily;
            MinDaily = minDaily;
            MaxDaily = maxDaily;
            DaysWithData = daysWithData;
            DaysInMonth = daysInMonth;
        }

        public string Label { get; }
        public WattHour Energy { get; }
        public bool IsAccurate { get; }
        public WattHour AverageDaily { get; }
        public WattHour MinDaily { get; }
        public WattHour MaxDaily { get; }
        public int DaysWithData { get; }
        public int DaysInMonth { get; }
    }
}
