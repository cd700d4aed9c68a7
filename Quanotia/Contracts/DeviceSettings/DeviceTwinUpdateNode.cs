namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Wraps settings in the twin shape the hub converts back into a device twin, as
    /// RossDesiredSettings.ToHubCompatibleFullTwinJson does for desired properties.
    /// </summary>
    public static class DeviceTwinUpdateNode
    {
        public static object ReportedOnly<T>(T reported) => new { Twin = new { Properties = new { Reported = reported } } };
    }
}
