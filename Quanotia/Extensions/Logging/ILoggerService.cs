/*
 * Extends IRbLogger with logging at each severity, event, exception and metric tracking, a shared
 * Properties dictionary, Flush and disposal. Each severity method has two overloads, one taking
 * CommonLoggingProperties and one taking an optional string dictionary, so callers can pass either
 * shape.
 */
using Quanotia.Contracts.Metrics;

namespace Quanotia.Extensions.Logging;

public interface ILoggerService : IRbLogger, IDisposable
{
    IDictionary<string, string> Properties { get; }
       
    void Flush();

    void Debug(string message, CommonLoggingProperties properties);
    void Debug(string message, IDictionary<string, string>? properties = null);

    void Info(string message, CommonLoggingProperties properties);
    void Info(string message, IDictionary<string, string>? properties = null);

    void Warning(string message, CommonLoggingProperties properties);
    void Warning(string message, IDictionary<string, string>? properties = null);

    void Error(string message, CommonLoggingProperties properties);
    void Error(string message, IDictionary<string, string>? properties = null);

    void Critical(string message, CommonLoggingProperties properties);
    void Critical(string message, IDictionary<string, string>? properties = null);

    /// <summary>
    /// Works like the severity methods, but the level is passed as a LogSeverityLevel value.
    /// </summary>
    void Log(string message, LogSeverityLevel level, CommonLoggingProperties properties);
    void Log(string message, LogSeverityLevel level, IDictionary<string, string>? properties = null);

    void TrackEvent(string eventName, IDictionary<string, string>? properties = null,
        IDictionary<string, double>? metrics = null);

    void TrackException(Exception exception,
        CommonLoggingProperties properties,
        IDictionary<string, double>? metrics = null);

    void TrackException(Exception exception, IDictionary<string, string>? properties = null,
        IDictionary<string, double>? metrics = null);

    /// <summary>
    /// Takes an untyped object for properties, unlike the typed overloads above.
    /// </summary>
    void TrackException(Exception exception, object? properties, IDictionary<string, double>? metrics = null);

    /// <summary>
    /// Records a metric as a name and a value, while IRbLogger's TrackMetric takes a
    /// MetricTelemetry.
    /// </summary>
    void TrackMetric(string metricName, double metric, object? properties = null);
}
