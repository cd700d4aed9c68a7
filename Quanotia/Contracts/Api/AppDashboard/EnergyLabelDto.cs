using NodaTime;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// One day's energy with its label ("Today" or a short weekday name).
    /// </summary>
    public class EnergyLabelDto
    {
        public EnergyLabelDto(LocalDate date, string label, WattHour energy, bool isAccurate)
        {
            Date = date;
            Label = label;
            Energy = energy;
            IsAccurate = isAccurate;
        }

        public LocalDate Date { get; }
        public string Label { get; }
        public WattHour Energy { get; }
        public bool IsAccurate { get; }
    }
}
