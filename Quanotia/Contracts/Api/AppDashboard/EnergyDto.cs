using Quanotia.Units;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// An energy amount, null when it could not be worked out, and whether it is measured rather
    /// than adjusted.
    /// </summary>
    public class EnergyDto
    {
        public EnergyDto(WattHour? energy, bool isAccurate)
        {
            Energy = energy;
            IsAccurate = isAccurate;
        }

        public WattHour? Energy { get; }
        public bool IsAccurate { get; }
    }
}
