namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// The operating mode to be used when reading the inverters telemetry.
    /// It is mostly used to indicate PowerOutage conditions when grid failure is active and enough battery power exists to supply limited output.
    /// It should remain in Wait mode when inverter has powered down due to grid failure and insufficient battery power to provide a limited output.
    /// To make the most of available battery power and yet extend runtime these modes should be used to transition between no battery discharge conditions, but identify if output is available again.
    /// When the grid comes back in Normal, or Fault mode it should power the load.
    /// </summary>
    public enum ReadWorkMode : short
    {
        /// <summary>
        /// Backed by a signed short, unlike the other codes here.
        /// </summary>
        Wait = 0x0000,
        Normal = 0x0001,
        Fault = 0x0002,
        PermanentFault = 0x0003
    }
}
