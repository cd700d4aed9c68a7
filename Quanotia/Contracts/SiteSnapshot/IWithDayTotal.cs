using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// The day total counts from the device's daily counter reset.
    /// </summary>
    public interface IWithDayTotal
    {
        /// <summary>
        /// The day total captured on the counter, measured in Watt Hours
        /// </summary>
        WattHour DayTotalEnergyWh { get; }
    }
}
