using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// A firmware block as a settings V2 device reports it back: the same fields as the desired
    /// block.
    /// </summary>
    public sealed class FirmwareSettingsV2Reported : FirmwareSettingsV2Desired
    {
        [JsonConstructor]
        public FirmwareSettingsV2Reported(string version, string url, int? maxAttempts, int? attemptInterval)
            : base(version, url, maxAttempts, attemptInterval)
        {
        }
    }
}
