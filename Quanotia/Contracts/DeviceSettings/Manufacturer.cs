namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Values are explicit and may be persisted, so existing numbers should not change.
    /// </summary>
    public enum Manufacturer
    {
        /// <summary>
        /// As in "no manufacturer". Manufacturers supply the attached BMS equipment, including communications protocols.
        /// </summary>
        None = 0,

        /// <summary>
        /// As in "Pylon Technology Co" or "Pylontech" - a Chinese manufacturer of LiFePO4 battery technology.
        /// </summary>
        Pylon = 1,
        
        /// <summary>
        /// Some custom manufacturer, that we use to detect battery management systems (BMS) that we dont specifically support.
        /// </summary>
        Custom = 2,

        /// <summary>
        /// As in "Quanotia" or "the inverter itself" - supplying HV your own BMS interface.
        /// </summary>
        Quanotia = 3,
    }
}
