/*
 * Setting change for the telemetry period in seconds and an end time in epoch seconds, both
 * nullable.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class TelemetryPeriodChangeRequestDto : SettingChangeRequestDto
    {
        public int? PeriodInSeconds { get; set; }
        public long? EndDateInEpochSeconds { get; set; }
    }
}
