/*
 * Carries one setting's untyped desired and reported values, with its state and an optional
 * last-change instant.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class UniversalSettingValueDto
    {
        public SettingState State { get; set; } = default;

        public object Desired { get; set; }
        public object Reported { get; set; }
        public NodaTime.Instant? LastModifiedUtc { get; set; }
    }
}
