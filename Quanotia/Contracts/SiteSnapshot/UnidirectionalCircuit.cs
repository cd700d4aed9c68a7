/*
 * Immutable reading for one named circuit: power, voltage, current, optional frequency and today's
 * energy. SiteSnapshotExtensions looks up circuits by comparing this Name with "Main" and
 * "Backup".
 */
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    internal class UnidirectionalCircuit : IUnidirectionalCircuit
    {
        public UnidirectionalCircuit(
            string name, Watt pW, Volt vV, Ampere iA, decimal? frequencyHz, WattHour dayTotalEWh
        )
        {
            Name = name;
            PowerW = pW;
            VoltageV = vV;
            CurrentA = iA;
            FrequencyHz = frequencyHz;
            DayTotalEnergyWh = dayTotalEWh;
        }

        public string Name { get; }
        public Watt PowerW { get; }
        public Volt VoltageV { get; }
        public Ampere CurrentA { get; }
        /// <summary>
        /// Null when no frequency was reported for this circuit.
        /// </summary>
        public decimal? FrequencyHz { get; }
        public WattHour DayTotalEnergyWh { get; }
    }
}
