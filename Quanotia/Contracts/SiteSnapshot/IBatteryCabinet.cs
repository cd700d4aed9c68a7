using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Represents the outer case of the battery cabinet to which individual battery
    /// modules are installed.
    /// </summary>
    public interface IBatteryCabinet
    {
        /// <summary>
        /// The battery embient temperature in Celsius
        /// </summary>
        /// <remarks>
        /// This value can be null if the system is idle, shut down or indicating that
        /// the information cannot be found.
        /// </remarks>
        Celsius TemperatureCelsius { get; }
    }
}
