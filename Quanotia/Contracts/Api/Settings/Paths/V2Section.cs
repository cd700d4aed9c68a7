namespace Quanotia.Contracts.Api.Settings.Paths
{
    /// <summary>
    /// The top level elements in the V2 API, these are used by our downstream APIs.
    /// </summary>
    public enum V2Section
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a section.
        /// </summary>
        Inverter = 1,
        Meter = 2,
        BatteryManager = 3,
        BatteryStack = 4,
        InverterControl = 5,
        Site = 6,
        Constraints = 7
    }
}
