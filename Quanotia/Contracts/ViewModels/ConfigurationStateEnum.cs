namespace Quanotia.Contracts.ViewModels
{
    /// <summary>
    /// Configuration state of a device: unconfigured, configured, or unsure of the current config.
    /// </summary>
    public enum ConfigurationStateEnum
    {
        /// <summary>
        /// The values are explicit, so reordering members does not change stored numbers.
        /// </summary>
        Unconfigured = 0,
        Configured = 1,
        Unsure = 2
    }
}
