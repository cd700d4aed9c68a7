/*
 * Declares the base tracing contract: traces with or without a severity and properties, dependency
 * calls, and metric telemetry.
 */
using Quanotia.Contracts.Metrics;

namespace Quanotia.Extensions.Logging;

public interface IRbLogger
{
    void TrackTrace(string message, LogSeverityLevel severityLevel, IDictionary<string, string> properties);
    
    void TrackTrace(string message, IDictionary<string, string> properties = null);
    
    void TrackTrace(string message, LogSeverityLevel severityLevel);
    
    /// <summary>
    /// Records one dependency call with its start time, duration, result code and success flag.
    /// </summary>
    void TrackDependency(
        string dependencyTypeName,
        string target,
        string dependencyName,
        string data,
        DateTimeOffset startTime,
        TimeSpan duration,
        string resultCode,
        bool success);
    
    void TrackMetric(MetricTelemetry mt);
}
