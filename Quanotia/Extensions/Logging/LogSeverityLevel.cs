/*
 * Severity levels in ascending order, from Verbose = 0 to Critical = 4.
 */
namespace Quanotia.Extensions.Logging;

public enum LogSeverityLevel
{
    Verbose,
    Information,
    Warning,
    Error,
    Critical,
}
