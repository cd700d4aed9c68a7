/*
 * Immutable circuit reading with the same four values as the basic circuit plus daily import and
 * export energy, exposed through IBidirectionalCircuit. EnergyStore passes these six values up
 * through its base constructor.
 */
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Units;
using Newtonsoft.Json;

namespace Quanotia.Contracts.SiteSnapshot
{
    class BidirectionalCircuit : IBidirectionalCircuit
    {
        public BidirectionalCircuit(string name, Watt pW, Volt vV, Ampere iA, WattHour dayTotalImportEWh, WattHour dayTotalExportEWh)
        {
            Name = name;
            PowerW = pW;
            VoltageV = vV;
            CurrentA = iA;
            DayTotalImportEWh = dayTotalImportEWh;
            DayTotalExportEWh = dayTotalExportEWh;
        }

        public string Name { get; }
        public Watt PowerW { get; }
        public Volt VoltageV { get; }
        public Ampere CurrentA { get; }
        /// <summary>
        /// Import and export are held as two separate totals, so a circuit that both draws and
        /// feeds energy in one day reports both flows rather than a net value.
        /// </summary>
        public WattHour DayTotalImportEWh { get; }
        public WattHour DayTotalExportEWh { get; }
    }
}
