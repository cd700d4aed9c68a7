namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Represents the role that the site plays when relating to a coordinator site (i.e. specific instance of inverter on the network.)
    /// </summary>
    public enum SiteRole
    {
        Standalone,
        Coordinator,
        Worker
    }
}
