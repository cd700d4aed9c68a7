namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// NotSet is 0, so a default value means no sync has been tried.
    /// </summary>
    public enum SyncSetting : ushort
    {
        /// <summary>
        /// No attempt has been made to sync
        /// </summary>
        NotSet = 0x0000,
        /// <summary>
        /// Sync was successful, all slaves available and comms tests completed
        /// </summary>
        SyncSuccessfull = 0x0001,
        /// <summary>
        /// time out on comms with master
        /// </summary>
        SyncCommsTimeout = 0x0002,
        /// <summary>
        /// comms with master successful, but slaves unavailable
        /// </summary>
        SlaveSettingsSyncSuccessful = 0x0003,
        /// <summary>
        /// comms with master unsuccessful and all slaves unavailable
        /// </summary>
        NoSlavesOnline = 0x0004
    }
}
