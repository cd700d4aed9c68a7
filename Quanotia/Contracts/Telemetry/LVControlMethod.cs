namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// The method GoodWe uses to control the PV and Battery power output as a function of the battery's voltage
    /// </summary>
    public enum LVControlMethod : ushort
    {
        /// <summary>
        /// Ensures that the PV & Battery provide the percentage max power as determined by the function but does not guarantee it
        /// </summary>
        OldMethod = 0x0000,
        /// <summary>
        /// Guarantees the output power of PV and Battery as determined by the function
        /// </summary>
        SummedMethod = 0x0001
    }
}
