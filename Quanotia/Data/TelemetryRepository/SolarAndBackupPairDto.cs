using Quanotia.Units;

namespace Quanotia.Data.TelemetryRepository;

/// <summary>
/// Average backup-load and solar power of a site or device over a period.
/// </summary>
public class SolarAndBackupPairDto
{
    public Watt AverageBackupP { get; set; }
    public Watt AverageSolarP { get; set; }
}
