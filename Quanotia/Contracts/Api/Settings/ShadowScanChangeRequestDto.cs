/*
 * Setting change that turns shadow scan on or off.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class ShadowScanChangeRequestDto : SettingChangeRequestDto
    {
        public bool EnableShadowScan { get; set; }
    }
}
