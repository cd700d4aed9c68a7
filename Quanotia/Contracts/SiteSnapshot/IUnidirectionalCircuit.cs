using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Adds frequency to a one-way circuit with a daily total; it is null when not measured.
    /// </summary>
    public interface IUnidirectionalCircuit : IBasicCircuit, IWithDayTotal
    {
        /// <summary>
        /// The frequency, in Hertz
        /// </summary>
        decimal? FrequencyHz { get; }
    }
}
