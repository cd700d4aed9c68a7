/*
 * Reason codes 1 to 5; zero has no name, so the default value prints as 0.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum InternalBatteryInterlockReason : int
    {
        InternalBatteryCrossCharging = 1,
        InternalBatteryMissingCurrent = 2,
        InternalBatteryCountMismatch = 3,
        InternalBatteryUnderMinimumVoltage = 4,
        InternalBatteryAlarms = 5
    }
}
