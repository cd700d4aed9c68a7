using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Settings reported by sites to the cloud. All have nullable types to enable partial updates of the settings.
    /// </summary>
    public record SiteReportedSettings(
        [property:JsonProperty("modbusServerEnable")] bool? ModbusServerEnabled = null,
        [property:JsonProperty("modbusServerUseWhitelist")] bool? ModbusServerUseWhitelist = null,
        [property:JsonProperty("enableGroupDisconnect")] bool? EnableGroupDisconnect = null,
        [property:JsonProperty("inverterRole")] SiteRole? Role = null,
        [property:JsonProperty("heartbeatTimeoutS")] int? HeartbeatTimeoutS = null,
        [property:JsonProperty("reconnectGracePeriodS")] int? ReconnectGracePeriodS = null,
        [property:JsonProperty("connectionTimeoutS")] int? ConnectionTimeoutS = null,
        [property:JsonProperty("coordinatorSunSpecReversionTimeS")] int? SunSpecReversionTimeS = null,
        [property:JsonProperty("coordinatorReadOnlyMode")] bool? CoordinatorReadOnlyMode = null,
        [property:JsonProperty("rejectModbusWrites")] bool? RejectModbusWrites = null,
        [property:JsonProperty("calculator")] string? Calculator = null,
        [property:JsonProperty("calculationIntervalS")] int? CalculationIntervalS = null);
}
