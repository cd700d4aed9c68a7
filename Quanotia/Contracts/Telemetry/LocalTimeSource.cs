namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Defines how the local time is determined
    /// </summary>
    public enum LocalTimeSource
    {
        /// <summary>
        /// Local time can not be determined
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// GeoLocate the address, the get the local time from the inverter UTC offset
        /// </summary>
        AddressAndDeviceUtc = 1,
        /// <summary>
        /// Local time same as inverters.
        /// This is the previous default and is not recommended.
        /// </summary>
        DeviceLocal = 2,
        /// <summary>
        /// Local time is in Brisbane time zone with no DST,
        /// Offset of 600 in the device RTC collected UTC as local.
        /// RTC must be set to 1600 at 1701 UTC for this to work.
        /// </summary>
        BrisbaneAndDeviceUtc = 3,
        /// <summary>
        /// Same as 3, but uses servers UTC time instead of device.
        /// </summary>
        BrisbaneAndServerUtc = 4
    }
}
