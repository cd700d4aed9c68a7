/*
 * Bundles a product's InstallationSpecification, its short and long UI names, and two battery
 * capacities in watt-hours. All values are stored exactly as passed and cannot change afterwards.
 */
using Quanotia.Contracts.Product;
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    public class ModelMetadataDto
    {
        public ModelMetadataDto(InstallationSpecification productCapabilities, string uIShortName, string uILongName, WattHour batteryCapacityWh, WattHour usableBatteryCapacityWh)
        {
            ProductCapabilities = productCapabilities;
            UIShortName = uIShortName;
            UILongName = uILongName;
            BatteryCapacityWh = batteryCapacityWh;
            UsableBatteryCapacityWh = usableBatteryCapacityWh;
        }

        public InstallationSpecification ProductCapabilities { get; }

        public string UIShortName { get; }

        public string UILongName { get; }

        public WattHour BatteryCapacityWh { get; }

        /// <summary>
        /// Kept apart from BatteryCapacityWh. The constructor copies both unchanged, so any
        /// relation between the two is up to the caller.
        /// </summary>
        public WattHour UsableBatteryCapacityWh { get; }
    }
}
