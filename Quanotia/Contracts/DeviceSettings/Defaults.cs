namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Defults that are used in RD twin (and project settings in some instances.)
    /// </summary>
    public static class Defaults
    {
        /// <summary>
        /// With 60 seconds, a site reports 1,440 telemetry samples per day.
        /// </summary>
        public const int TelemetryScheduleInSeconds = 60;
        /// <summary>
        /// A whole percentage, while the battery limits interface uses per-unit decimals, so 10
        /// here corresponds to 0.10 there.
        /// </summary>
        public const int MinOffgridSoCPercent = 10;

        /// <summary>
        /// Cloud to device messages to/from a site are routed with this
        /// </summary>
        public const string HubMsgCmd = "RDTv2";
    }
}
