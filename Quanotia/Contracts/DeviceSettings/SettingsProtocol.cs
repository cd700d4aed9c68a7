/*
 * Settings protocol selector; values are 0 and 2, so 1 has no name.
 */
namespace Quanotia.Contracts.DeviceSettings
{
    public enum SettingsProtocol
    {
        Ross = 0,
        V2 = 2
    }
}
