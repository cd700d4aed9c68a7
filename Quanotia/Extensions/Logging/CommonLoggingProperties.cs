namespace Quanotia.Extensions.Logging;

/// <summary>
/// Properties that ILoggerService attaches to an entry; ProductSerialNo names the device it is about.
/// </summary>
public class CommonLoggingProperties
{
    public string ProductSerialNo { get; set; }
}
