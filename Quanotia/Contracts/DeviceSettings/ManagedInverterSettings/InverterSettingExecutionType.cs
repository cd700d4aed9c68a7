namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    /// <summary>
    /// Represents the execution type of inverter settings.
    /// </summary>
    public enum InverterSettingExecutionType : ushort
    {
        /// <summary>
        /// The underlying type is ushort, so these values can be stored in a 16-bit field.
        /// </summary>
        Synchronised,
        StartUp,
        OneTime,
    }
}
