/*
 * Immutable request to set AS4777.2:2020 generation hard and soft limits, each as a nullable
 * enable flag plus a nullable VoltAmps value rather than a MinMaxValueDto.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// AS4777.2:2020 limit settings.
    /// For Generation Settings
    /// </summary>
    public class SetAS4777_2_2020_GenerationLimitSettingsDto : ISetAS4777_2_2020_GenerationLimitSettingsDto
    {
        /// <summary>
        /// Nothing ties a value to its flag, so a limit value can be supplied while its enable flag
        /// is null or false.
        /// </summary>
        public SetAS4777_2_2020_GenerationLimitSettingsDto(bool? generationHardLimitEnable, VoltAmps? generationHardLimitVA, bool? generationSoftLimitEnable, VoltAmps? generationSoftLimitVA)
        {
            GenerationHardLimitEnable = generationHardLimitEnable;
            GenerationHardLimitVA = generationHardLimitVA;
            GenerationSoftLimitEnable = generationSoftLimitEnable;
            GenerationSoftLimitVA = generationSoftLimitVA;
        }

        public bool? GenerationHardLimitEnable { get; }
        public VoltAmps? GenerationHardLimitVA { get; }
        public bool? GenerationSoftLimitEnable { get; }
        public VoltAmps? GenerationSoftLimitVA { get; }
    }
}
