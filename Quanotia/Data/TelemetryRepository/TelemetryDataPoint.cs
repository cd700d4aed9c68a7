using NodaTime;

namespace Quanotia.Data.TelemetryRepository;

/// <summary>
/// One value of a telemetry series and the instant it stands for.
/// </summary>
public class TelemetryDataPoint<T>
{
    public Instant AtUtc { get; set; }
    public T Value { get; set; }
}
