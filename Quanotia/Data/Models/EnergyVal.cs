/*
 * Immutable energy amount in watt-hours, paired with a flag that marks whether it is accurate.
 */
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    public struct EnergyVal
    {
        public EnergyVal(WattHour wh, bool isAccurate)
        {
            Wh = wh;
            IsAccurate = isAccurate;
        }

        /// <summary>
        /// Converts the int with WattHour's explicit cast, then delegates to the main constructor.
        /// </summary>
        public EnergyVal(int wh, bool isAccurate) : this((WattHour)wh, isAccurate)
        {
        }

        public WattHour Wh { get; }
        public bool IsAccurate { get; }
    }
}
