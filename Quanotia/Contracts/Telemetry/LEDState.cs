namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Used to describe the LED status used in some GoodWe Inveters
    /// </summary>
    public enum LEDState : ushort
    {
        /// <summary>
        /// The LED is off
        /// </summary>
        Off = 0x0001,
        /// <summary>
        /// The LED is on
        /// </summary>
        On = 0x0002,
        /// <summary>
        /// The LED is on flashing once, or No level
        /// </summary>
        Flash1x = 0x0003,
        /// <summary>
        /// The LED is flashing twice, or Level 1
        /// </summary>
        Flash2x = 0x0004,
        /// <summary>
        /// The LED is flashing four times, or PV
        /// </summary>
        Flash4x = 0x0005
    }
}
