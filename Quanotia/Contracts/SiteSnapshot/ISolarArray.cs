using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Represents the collection of panels that deliver power into the circuit
    /// via the DC input of the inverter.
    /// </summary>
    public interface ISolarArray : IPower, IWithDayTotal
    {
        /// <summary>
        /// The total Watt Hours that have been captured by the inverter from solar arrays
        /// since the first installation.
        /// </summary>
        WattHour TotalEnergyWh { get; }
    }
}
