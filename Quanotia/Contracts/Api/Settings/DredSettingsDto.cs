using Newtonsoft.Json;

namespace Quanotia.Contracts.Api.Settings;

/// <summary>
/// DredSettingsDto object for doing api request and response to backend.
/// </summary>
public record DredSettingsDto
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DredSettingsDto"/> class.
    /// </summary>
    [JsonConstructor]
    public DredSettingsDto()
    {
    }

    /// <summary>
    /// Gets or sets a value indicating whether the site is subscribed to DRED.
    /// </summary>
    public bool? IsDredSubscribed { get; set; }
}
