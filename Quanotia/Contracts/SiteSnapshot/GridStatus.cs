namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Represents information about the status of the given snapshot of the grid.
    /// </summary>
    public enum GridStatus
    {
        /// <summary>
        /// Import is zero, so an unset status reads as Import rather than Idle.
        /// </summary>
        Import,
        
        Export,

        Disconnected,

        Idle
    }
}
