/*
 * Bundles inverter-facing electrical values into a read-only object set once through the
 * constructor. It also converts an amp-hour capacity into watt-hours at a fixed nominal voltage.
 */
using Quanotia.Contracts.Configuration;
using Quanotia.Units;

namespace Cloud.Entities.EntityHelpers
{
    public class UnifiedElectricalSettings
    {
        /// <summary>
        /// Used as the pack voltage in every amp-hour to watt-hour conversion, whatever the
        /// battery's actual voltage.
        /// </summary>
        private const int NominalBatteryVoltageV = 48;

        public UnifiedElectricalSettings(decimal? powerFactor,
            bool? shadowScanEnabled,
            string safetyCountry,
            GenericInverterConfiguration conf,
            string batteryManufacturer,
            WattHour? batteryCapacityWh)
        {
            PowerFactor = powerFactor;
            ShadowScanEnabled = shadowScanEnabled;
            SafetyCountry = safetyCountry;
            Conf = conf;
            BatteryManufacturer = batteryManufacturer;
            BatteryCapacityWh = batteryCapacityWh;
        }

        public decimal? PowerFactor { get; }
        public bool? ShadowScanEnabled { get; }
        public string SafetyCountry { get; }
        public GenericInverterConfiguration Conf { get; }
        public string BatteryManufacturer { get; }
        public WattHour? BatteryCapacityWh { get; }

        /// <summary>
        /// The BatteryCapacity field is in Ah and can be updated by the user.
        /// This function calculates a reliable value for the capacity in WattHours.
        /// </summary>
        public static WattHour? CalculateBatteryCapacityFrom(int? totalCapacityAh)
        {
            // The Ah count becomes a capacity unit, is scaled by 48, then by the volt unit to give
            // energy. For example, 100 Ah gives 100 × 48 = 4800 Wh.
            var totalCapacity = totalCapacityAh * Capacity.Unit;
            var nominalVoltage = NominalBatteryVoltageV;
            var totalCapacitySeries = totalCapacity * nominalVoltage;

            return totalCapacitySeries * Volt.Unit;
        }
    }
}
