/*
 * Whether a setting is still unconfigured, left at its default, or explicitly configured.
 */
namespace Quanotia.Contracts.Bluetooth
{
    public enum SettingConfigurationState
    {
        Unconfigured,
        Default,
        Configured
    }
}
