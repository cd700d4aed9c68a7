/*
 * Three setting states numbered 0 to 2; NotSupported is the default value.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public enum SettingState { NotSupported, Unconfigured, Configured }
}
