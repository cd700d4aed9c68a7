namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    /// <summary>
    /// Error codes of the alarms a device raises when an operating envelope (a site constraint)
    /// starts and ends limiting its active power; the alarm's description carries the event id.
    /// </summary>
    public static class StatusAlarmType
    {
        public const uint ActivePowerLimitAlarmType = (uint)ErrorCode.ConstraintStarted;

        public const uint ActivePowerLimitClearedAlarmType = (uint)ErrorCode.ConstraintEnded;
    }
}
