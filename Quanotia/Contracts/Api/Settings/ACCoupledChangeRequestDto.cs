/*
 * Setting change that turns the AC-coupled mode on or off.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class ACCoupledChangeRequestDto : SettingChangeRequestDto
    {
        public bool EnableACCoupled { get; set; }
    }
}
