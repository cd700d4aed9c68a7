/*
 * Setting change for generation hard and soft limits in VoltAmps, each with its own nullable
 * enable flag and value.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public class AS4777_2_2020_GenerationLimitChangeRequestDto : SettingChangeRequestDto
    {
        public bool? GenerationHardLimitEnable { get; set; }
        public VoltAmps? GenerationHardLimitVA { get; set; }
        public bool? GenerationSoftLimitEnable { get; set; }
        public VoltAmps? GenerationSoftLimitVA { get; set; }
    }
}
