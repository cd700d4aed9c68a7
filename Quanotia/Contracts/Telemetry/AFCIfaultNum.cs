namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Represents a specific failure channel that has been represented in the propritiary ROSS software.
    /// </summary>
    public enum AFCIfaultNum : ushort
    {
        /// <summary>
        /// These are plain channel numbers, not flags, so they do not combine.
        /// </summary>
        Unknown = 0x0000,
        FirstChannelFailure = 0x0001,
        SecondChannelFailure = 0x0002,
    }
}
