using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// This holds the day-total load only.
    /// </summary>
    public interface ISite
    {
        /// <summary>
        /// The total load, in Watt Hours (i.e. usually the way your electricity consumption is charged)
        /// </summary>
        WattHour LoadDayTotalEWh { get; }
    }
}
