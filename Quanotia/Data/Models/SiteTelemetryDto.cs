namespace Quanotia.Data.Models
{
    /// <summary>
    /// Latest telemetry of an active site. Passed through IProductDbRepository, which the library's caller implements.
    /// </summary>
    public class SiteTelemetryDto
    {
    }
}
