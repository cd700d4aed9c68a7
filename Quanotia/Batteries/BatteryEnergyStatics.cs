using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Units;

namespace Quanotia.Batteries
{
    /// <summary>
    /// Battery energy rules that need no configuration.
    /// </summary>
    public static class BatteryEnergyStatics
    {
        /// <summary>
        /// A missing snapshot or grid counts as off grid; any grid state other than Disconnected
        /// counts as on grid.
        /// </summary>
        public static bool IsOnGrid(IRbSmartHybridSnapshot system)
        {
            return system?.Grid != null && system.Grid.Status != GridStatus.Disconnected;
        }

        /// <summary>
        /// The energy that can still be drawn from the battery, which is the accessible energy.
        /// </summary>
        public static WattHour GetUsableEnergyWh(WattHour accessibleEnergyWh)
        {
            return accessibleEnergyWh;
        }
    }
}
