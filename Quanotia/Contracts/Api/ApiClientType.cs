namespace Quanotia.Contracts.Api
{
    public enum ApiClientType
    {
        /// <summary>
        /// Numbers 0, 2, 4, 5 and 6 stay unassigned so stored values keep their meaning.
        /// </summary>
        Other = 1,  // 0 is reserved in case we need a filler value.
        // 2 was Internal but was never used.
        InstallerApp = 3,
        // 4 was FleetMonitor but was never used.
        // 5 was ClusterManager but was  mostly never used, lots of deleted references.
        // 6 was Internal2 but was never used.
        FMS = 7
    }
}
