using NodaTime;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// Today's home usage at the site and what supplied it, balanced like the monthly report.
    /// Battery is null without batteries and solar without solar.
    /// </summary>
    public class YourHomeTodayWidgetDto
    {
        public YourHomeTodayWidgetDto(
            LocalDate date,
            EnergyDto usage,
            EnergyDto batteryContribution,
            EnergyDto gridContribution,
            EnergyDto solarContribution)
        {
            Date = date;
            Usage = usage;
            BatteryContribution = batteryContribution;
            GridContribution = gridContribution;
            SolarContribution = solarContribution;
        }

        public LocalDate Date { get; }
        public EnergyDto Usage { get; }
        public EnergyDto BatteryContribution { get; }
        public EnergyDto GridContribution { get; }
        public EnergyDto SolarContribution { get; }
    }
}
