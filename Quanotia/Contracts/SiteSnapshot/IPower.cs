using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// An object that has the primary characteristic of consuming/delivering power (i.e. Watts)
    /// </summary>
    public interface IPower
    {
        /// <summary>
        /// Gets  the consumed/discharged power in Watts
        /// </summary>
        /// <remarks>
        /// Implementing interfaces will declare their value to be provided with a sign that suits them, with a positive number implying the direction specified.
        /// </remarks>
        Watt PowerW { get; }
    }
}
