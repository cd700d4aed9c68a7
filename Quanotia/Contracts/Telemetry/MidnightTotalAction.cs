namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Not a ushort enum, so it is backed by int.
    /// </summary>
    public enum MidnightTotalAction
    {
        /// <summary>
        /// No current action requested BY USER, but may still be processing other cumulative impacts
        /// </summary>
        NoAction = 0x0000,
        /// <summary>
        /// Request a recalculation of the midnight total
        /// </summary>
        RecalcMidnightTotal = 0x0001,
        /// <summary>
        /// Leave the current total for the day, but recalculate the midnight value for future recalcs.
        /// </summary>
        OverrideMidnightTotal = 0x0002
    }
}
