/*
 * Immutable solar array reading: current power, energy produced today and lifetime energy. Each
 * value is set once in the constructor.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    internal class SolarArray : ISolarArray
    {
        public SolarArray(Watt pW, WattHour dayTotalEWh, WattHour totalEnergyWh)
        {
            PowerW = pW;
            DayTotalEnergyWh = dayTotalEWh;
            TotalEnergyWh = totalEnergyWh;
        }

        public Watt PowerW { get; }
        public WattHour DayTotalEnergyWh { get; }
        public WattHour TotalEnergyWh { get; }
    }
}
