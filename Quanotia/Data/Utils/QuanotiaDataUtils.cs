using System.Globalization;
using System.Linq;
using Quanotia.Units;

namespace Quanotia.Data.Utils
{
    /// <summary>
    /// Helpers for values the product database keeps as text.
    /// </summary>
    public static class QuanotiaDataUtils
    {
        /// <summary>
        /// Installation details keep each PV array's size as text in kW. The sizes that parse are
        /// added up and returned in watts; null when none of the three parses. Example: "5.5",
        /// null, "abc" gives 5500 W.
        /// </summary>
        public static Watt? GetPVSizeW(string pvSize1kW, string pvSize2kW, string pvSize3kW)
        {
            var sizeskW = new[] { pvSize1kW, pvSize2kW, pvSize3kW }
                .Select(s => decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var kW) ? kW : (decimal?)null)
                .Where(kW => kW.HasValue)
                .ToList();

            return sizeskW.Any() ? new Watt(sizeskW.Sum().Value * 1000m) : (Watt?)null;
        }
    }
}
