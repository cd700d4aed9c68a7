namespace Quanotia.Data.Services;

/// <summary>
/// Azure is the first member, so it is also the value of default(CloudPlatformType). That matches
/// the factory defaults.
/// </summary>
public enum CloudPlatformType
{
    Azure,
    Tuya,
    Quanotia
}

public interface IIotHubServiceNoAzureModels : IIotHubServiceBasic
{
    void SendMessage(string serial, string command, string value, string logIndicatorType);
    Task SendMessageAsync(string serial, string command, string value, string logIndicatorType);
    
    /// <summary>
    /// Sending a Device Twin property from service to device
    /// </summary>
    /// <param name="element">The name of the device twin property (not nested in any sections)</param>
    Task UpdateTagAsync(string deviceId, string element, string value);

    /// <summary>
    /// This overload adds a section name. Unlike the inherited method, it takes a patch rather than
    /// the full twin JSON.
    /// </summary>
    Task UpdateDesiredPropertiesAsync(string deviceId, string sectionName, string twinJsonPatch);

    Task RemoveDeviceAsync(string deviceId);
    /// <summary>
    /// The timeout is optional and defaults to null.
    /// </summary>
    Task SendDirectCommandAsync(string deviceId, string command, TimeSpan? responseTimeout = default);
    Task<List<T>> GetDeviceDataAsync<T>(string sql);
}
