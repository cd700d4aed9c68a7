namespace Quanotia.Data.TelemetryRepository;

/// <summary>
/// The value of one point of a site's power summary series; nothing in the library reads its parts.
/// </summary>
public class SiteSummaryDataPointDto
{
}
