namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Both limits are per-unit fractions, so 10 percent is 0.10, and they are read-only because
    /// they mirror the value the inverter reports.
    /// </summary>
    public interface IBatteryLimitsProvider
    {
        /// <summary>
        /// The minimum allowed battery state of charge in Per Unit when the system is in grid-connected
        /// mode.   This is used to prevent the batteries from being discharged beyond a certain point
        /// while connected to the grid.
        /// </summary>
        /// <remarks>
        /// The reason that this setting is read-only is because telemetry reports this value from the inverter.
        /// If a firmware update goes out to change this value, the value returned may appear to mysteriously change.
        /// This does not mean that the values configured in the desired twin have changed in any way - instead
        /// we are reacting to a user configuration change that has caused telemetry to report a different value.
        /// </remarks>
        decimal MinSocOnGrid { get; }

        /// <summary>
        /// The minimum allowed battery state of charge in Per Unit when the system is in off-grid
        /// mode.   This is used to prevent the batteries from being discharged beyond a certain point
        /// while in off-grid mode.
        /// </summary>
        /// <remarks>
        /// The reason that this setting is read-only is because telemetry reports this value from the inverter.
        /// If a firmware update goes out to change this value, the value returned may appear to mysteriously change.
        /// This does not mean that the values configured in the desired twin have changed in any way - instead
        /// we are reacting to a user configuration change that has caused telemetry to report a different value.
        /// </remarks>
        decimal MinSocOffGrid { get; }
    }
}
