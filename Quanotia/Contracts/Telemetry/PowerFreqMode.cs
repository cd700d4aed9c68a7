namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// power-frequency mode: with slope or no slope control
    /// </summary>
    public enum PowerFreqMode : ushort
    {
        /// <summary>
        /// Bit 0 appears to be on or off, bit 1 slope or FStop, so 3 means On_FStop.
        /// </summary>
        Off_Slope = 0x0000,
        On_Slope = 0x0001,
        Off_FStop = 0x0002,
        On_FStop = 0x0003
    }
}
