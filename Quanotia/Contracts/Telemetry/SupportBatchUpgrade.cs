namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// This is the old mode. It is retained as we don't want ARM support if key registers are not there
    /// </summary>
    public enum SupportBatchUpgrade : ushort
    {
        /// <summary>
        /// A plain value, not flags. For flag-based reads use SupportBatchUpgrade1.
        /// </summary>
        NotSupportedDSP = 0x0000,
        SupportedDSP = 0x0001,
        Load = 0x0002,
        Neutral = 0x0003,
    }
}
