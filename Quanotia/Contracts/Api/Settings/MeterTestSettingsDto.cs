using Newtonsoft.Json;

namespace Quanotia.Contracts.Api.Settings;

/// <summary>
/// MeterTestSettingsDto object for doing api request and response to backend.
/// </summary>
public record MeterTestSettingsDto
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MeterTestSettingsDto"/> class.
    /// </summary>
    [JsonConstructor]
    public MeterTestSettingsDto(bool? meterConnectCheckFlag, int? meterConnectStatus)
    {
        // Newtonsoft builds the object through this constructor, matching JSON property names to
        // parameter names. A missing field arrives as null.
        MeterConnectCheckFlag = meterConnectCheckFlag;
        MeterConnectStatus = meterConnectStatus;
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether the meter connection check is done.
    /// </summary>
    public bool? MeterConnectCheckFlag { get; set; }
    
    /// <summary>
    /// Gets or sets a value indicating whether the meter connection check is pass.
    /// </summary>
    public int? MeterConnectStatus { get; set; }
}
