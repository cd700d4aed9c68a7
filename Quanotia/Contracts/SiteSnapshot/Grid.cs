/*
 * Immutable grid connection reading. The BidirectionalCircuit base keeps the name, power, voltage,
 * current and today's import and export energy. This class adds power factor, frequency, grid
 * status and lifetime import and export totals.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    internal class Grid : BidirectionalCircuit, IGrid
    {
        public Grid(
            string name, Watt pW, Volt vV, Ampere iA,
            decimal? powerFactorMinus1To1, decimal? frequencyHz, GridStatus status, WattHour dayTotalImportEWh, WattHour dayTotalExportEWh, WattHour totalImportEWh, WattHour totalExportEWh
        )
            : base(name, pW, vV, iA, dayTotalImportEWh, dayTotalExportEWh)
        {
            PowerFactorMinus1To1 = powerFactorMinus1To1;
            FrequencyHz = frequencyHz;
            Status = status;
            TotalImportEWh = totalImportEWh;
            TotalExportEWh = totalExportEWh;
        }

        /// <summary>
        /// Null when there is no reading. The -1 to 1 range in the name is not checked by the
        /// constructor.
        /// </summary>
        public decimal? PowerFactorMinus1To1 { get; }
        public decimal? FrequencyHz { get; }
        public GridStatus Status { get; }
        public WattHour TotalImportEWh { get; }
        public WattHour TotalExportEWh { get; }
    }
}
