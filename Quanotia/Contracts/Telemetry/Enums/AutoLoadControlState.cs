namespace Quanotia.Contracts.Telemetry.Enums
{
    /// <summary>
    /// State Variable used in auto-load control on the A16 and other smart relays.
    /// </summary>
    public enum AutoLoadControlState
    {
        /// <summary>
        /// None is 0 and obsolete, so any use of it, including through a default value, should be
        /// avoided.
        /// </summary>
        [System.Obsolete]
        None = 0,
        /// <summary>
        /// The device is delaying a switch off
        /// </summary>
        DelayOff = 1,
        /// <summary>
        /// Device has requested that it be switched off
        /// </summary>        
        RequestOff = 2,
        /// <summary>
        /// State once final off action has been completed.
        /// </summary>
        Off = 3,
        /// <summary>
        /// The device is delaying a switch on.
        /// </summary>
        DelayOn = 4,
        /// <summary>
        /// Device has requested that it be Switched on
        /// </summary>        
        RequestOn = 5,
        /// <summary>
        /// State once device is actually switched On.
        /// </summary>
        On = 6,
        /// <summary>
        /// State reset when the device is neither explicitly turned on or off.
        /// </summary>
        Neutral = 7,
        /// <summary>
        /// Daily runtime states follow Neutral and come after the on and off cycle.
        /// </summary>
        OnForDailyRuntime = 8,
        DailyRuntimeComplete = 9
    }
}
