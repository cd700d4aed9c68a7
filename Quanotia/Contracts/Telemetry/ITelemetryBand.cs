namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Marks the telemetry record that a data band decodes into.
    /// </summary>
    public interface ITelemetryBand
    {
    }
}
