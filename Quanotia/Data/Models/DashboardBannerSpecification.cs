/*
 * Carries a hardware model with its PV size and battery capacity, in unit types, for a dashboard
 * banner. Every value is fixed at construction except ModelDisplayName, which defaults to null.
 */
using Quanotia.HardwareConfigurations;
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    public class DashboardBannerSpecification
    {
        public DashboardBannerSpecification(
            HardwareModel model,
            Watt pvSizeW,
            string batteryCapacitySource,
            WattHour batteryCapacityWh,
            string modelDisplayName = null)
        {
            Model = model;
            PvSizeW = pvSizeW;
            BatteryCapacitySource = batteryCapacitySource;
            BatteryCapacityWh = batteryCapacityWh;
            ModelDisplayName = modelDisplayName;
        }

        public HardwareModel Model { get; }
        public Watt PvSizeW { get; }
        public string BatteryCapacitySource { get; }
        public WattHour BatteryCapacityWh { get; }
        /// <summary>
        /// The only settable property, so a display name can be filled in after construction.
        /// </summary>
        public string ModelDisplayName { get; set; }
    }
}
