/*
 * Read-only AS4777.2:2020 generation limits: nullable hard and soft enable flags, each paired with
 * a MinMaxValueDto VA value, all fixed by the constructor.
 */
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings
{
    public class GetAS4777_2_2020_GenerationLimitsSettingsDto : IGetAS4777_2_2020_GenerationLimitsSettingsDto
    {
        /// <summary>
        /// Flag and value are stored separately, so a value can be present while its enable flag is
        /// null or false.
        /// </summary>
        public GetAS4777_2_2020_GenerationLimitsSettingsDto(bool? generationHardLimitEnable, MinMaxValueDto generationHardLimitVA, bool? generationSoftLimitEnable, MinMaxValueDto generationSoftLimitVA)
        {
            GenerationHardLimitEnable = generationHardLimitEnable;
            GenerationHardLimitVA = generationHardLimitVA;
            GenerationSoftLimitEnable = generationSoftLimitEnable;
            GenerationSoftLimitVA = generationSoftLimitVA;
        }

        public bool? GenerationHardLimitEnable { get; }
        public MinMaxValueDto GenerationHardLimitVA { get; }
        public bool? GenerationSoftLimitEnable { get; }
        public MinMaxValueDto GenerationSoftLimitVA { get; }
    }
}
