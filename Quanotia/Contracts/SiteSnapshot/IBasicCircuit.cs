using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// The sign of PowerW follows the implementing interface's convention, as IPower describes.
    /// </summary>
    public interface IBasicCircuit : IPower
    {
        /// <summary>
        /// Gets the name of the circuit.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The voltage, measured in Volt
        /// </summary>
        Volt VoltageV { get; }

        /// <summary>
        /// The current, measured in Ampere
        /// </summary>
        /// <remarks>
        /// This value may be negative, with a positive value being a flow in a given direction and a negative value being a flow in the opposite direction to what is positive.
        /// </remarks>
        Ampere CurrentA { get; }
    }
}
