using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Import and export are separate counters and both should be non-negative; direction lives in
    /// the sign of the current and power.
    /// </summary>
    public interface IBidirectionalCircuit : IBasicCircuit
    {
        /// <summary>
        /// The day total captured on the counter which tracks total import energy, measured in Watt Hours
        /// </summary>
        WattHour DayTotalImportEWh { get; }

        /// <summary>
        /// The day total captured on the counter which tracks total export energy, measured in Watt Hours
        /// </summary>
        WattHour DayTotalExportEWh { get; }
    }
}
