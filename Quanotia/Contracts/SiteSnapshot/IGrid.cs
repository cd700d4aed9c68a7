using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Unlike the daily counters, the totals accumulate since installation and do not reset.
    /// </summary>
    public interface IGrid : IBidirectionalCircuit
    {
        /// <summary>
        /// The current power factor, measured between -1 and +1
        /// </summary>
        decimal? PowerFactorMinus1To1 { get; }

        /// <summary>
        /// The frequency, in Hertz
        /// </summary>
        decimal? FrequencyHz { get; }

        /// <summary>
        /// A value that indicates what state the grid is in.
        /// </summary>
        GridStatus Status { get; }

        /// <summary>
        /// Gets the Total Watt Hours that have been imported from the grid since installation.
        /// </summary>
        WattHour TotalImportEWh { get; }

        /// <summary>
        /// Gets the Total Watt Hours that have been exported to the grid since installation.
        /// </summary>
        WattHour TotalExportEWh { get; }
    }
}
