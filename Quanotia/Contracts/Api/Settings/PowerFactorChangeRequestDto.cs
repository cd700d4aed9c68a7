/*
 * Setting change for the power factor, given as a nullable decimal.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class PowerFactorChangeRequestDto : SettingChangeRequestDto
    {
        public decimal? PowerFactorMinus1To1 { get; set; }
    }
}
