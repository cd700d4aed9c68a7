namespace Quanotia.Contracts.Network
{
    /// <summary>
    /// Members are ordered by increasing reach, so a later value implies the earlier ones hold.
    /// </summary>
    public enum NetworkConnectivityStatus
    {
        /// <summary>
        /// Returned when the internet is not connected.
        /// </summary>
        NoConnection,

        /// <summary>
        /// This LAN only (i.e. no internet)
        /// </summary>
        LocalConnection,

        /// <summary>
        /// This is a very small list of sites we dial - google.com mainly.  Used as a 
        /// ping on the presence of internet access, but might be useful for other 
        /// scenarios as well.
        /// </summary>
        InternetAccess,

        /// <summary>
        /// We can access the Quanotia portal - so we've got internet,
        /// and by implication the ability to interact with the cloud.
        /// </summary>
        QuanotiaAccess
    }
}
