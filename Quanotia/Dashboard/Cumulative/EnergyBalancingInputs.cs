/*
 * Immutable bundle of the inputs an energy balance needs. Usage, sold and bought energy always
 * have values, while generation and battery charge and discharge totals are optional. It also
 * holds the maximum PV output, the balancing method and the acceptable imbalance.
 */
namespace Quanotia.Dashboard.Cumulative
{
    public class EnergyBalancingInputs
    {
        public EnergyBalancingInputs(Units.WattHour usageWh, 
            Units.WattHour soldWh, 
            Units.WattHour boughtWh, 
            Units.WattHour? generationWh, 
            Units.WattHour? batteryChargedWh, 
            Units.WattHour? batteryDischargedWh, 
            Units.WattHour maximumPossiblePVOutput,
            BalancingMethods balancingMethod,
            Units.WattHour acceptableImbalance,
            bool calculateLoadContributors)
        {
            UsageWh = usageWh;
            SoldWh = soldWh;
            BoughtWh = boughtWh;
            GenerationWh = generationWh;
            BatteryChargedWh = batteryChargedWh;
            BatteryDischargedWh = batteryDischargedWh;
            MaximumPossiblePVOutput = maximumPossiblePVOutput;
            BalancingMethod = balancingMethod;
            AcceptableImbalance = acceptableImbalance;
            // The constructor parameter calculateLoadContributors is stored under the name
            // SupportsLoadContributors.
            SupportsLoadContributors = calculateLoadContributors;
        }

        public Units.WattHour UsageWh { get; }
        public Units.WattHour SoldWh { get; }
        public Units.WattHour BoughtWh { get; }
        /// <summary>
        /// Null marks a total that was not supplied, unlike the non-nullable amounts, which always
        /// carry a value.
        /// </summary>
        public Units.WattHour? GenerationWh { get; }
        public Units.WattHour? BatteryChargedWh { get; }
        public Units.WattHour? BatteryDischargedWh { get; }
        public Units.WattHour MaximumPossiblePVOutput { get; }
        public BalancingMethods BalancingMethod { get; }
        public Units.WattHour AcceptableImbalance { get; }
        public bool SupportsLoadContributors { get; }
    }
}
