namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    /// <summary>
    /// Represents the origins of a setting that is communicated to/from the inverter.
    /// </summary>
    public enum InverterSettingSource : ushort
    {
        /// <summary>
        /// Set by user using the sense app.
        /// </summary>
        CustomSetting,

        /// <summary>
        /// Set as a result of country selection/VDE settingss etc.
        /// </summary>
        GridSafetySetting = 10,

        /// <summary>
        /// Set as a result of the installer checking some config, or a combination
        /// of the above
        /// </summary>
        InverterDefaults = 100
    }
}
