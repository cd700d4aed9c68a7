namespace Quanotia.Data.Services;

/// <summary>
/// Adds path-addressed edits to the whole-twin update inherited from IIotHubServiceBasic.
/// </summary>
public interface IDeviceTwinUpdateService : IIotHubServiceBasic
{
    /// <summary>
    /// Removed a desired property that is nested below root element. eg.
    ///      someVersionlesThing
    ///            mySection
    ///                 version
    ///                 someGroup
    ///                     propertyToUpdate
    /// 
    ///  The path [ "someVersionlessThing", "mySection", someGroup", "propertyToUpdate"] would be used to set that property.
    /// 
    /// </summary>
    Task RemoveDesiredPropertiesByPathAsync(string deviceId, string path);

    /// <summary>
    /// The path takes the same form as in RemoveDesiredPropertiesByPathAsync. twinJsonPatch is JSON
    /// text for that location.
    /// </summary>
    Task UpdateDesiredPropertiesByPathAsync(string deviceId, string path, string twinJsonPatch);
}

public interface IIotHubServiceBasic
{
    Task UpdateDesiredPropertiesAsync(string deviceId, string fullTwinJson);
}
