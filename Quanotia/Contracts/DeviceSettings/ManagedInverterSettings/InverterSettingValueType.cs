/*
 * How an inverter setting's value is typed, stored in a ushort.
 */
namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    public enum InverterSettingValueType : ushort
    {
        Numeric,
        RawString,
        TimeSpan,
        Boolean,
        Enum,
    }
}
