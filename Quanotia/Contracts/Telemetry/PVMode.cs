namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// The status of the PV input, but not the correctly if the web site does not provide PV input which causes this to always return NoPV
    /// </summary>
    public enum PvMode : byte
    {
        /// <summary>
        /// Stored in a byte. NoPV is 0, so a missing value reads as NoPV.
        /// </summary>
        NoPV = 0x00,
        StandBy = 0x01,
        Working = 0x02
    }
}
