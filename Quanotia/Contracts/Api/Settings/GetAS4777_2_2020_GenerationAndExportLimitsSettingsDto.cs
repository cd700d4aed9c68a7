/*
 * Read-only combination of AS4777.2:2020 generation and export limits, so one object can be passed
 * wherever either the generation-limits or the export-limits interface is expected. Each of the
 * four limits has a nullable enable flag and a MinMaxValueDto value.
 */
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings
{
    public class GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto : IGetAS4777_2_2020_GenerationLimitsSettingsDto, IGetAS4777_2_2020_ExportLimitsSettingsDto
    {
        /// <summary>
        /// Arguments run generation hard, generation soft, export hard, export soft, each as flag
        /// then value. Swapping neighbours of the same type still compiles but mislabels a limit.
        /// </summary>
        public GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto(bool? generationHardLimitEnable, MinMaxValueDto generationHardLimitVA, bool? generationSoftLimitEnable, MinMaxValueDto generationSoftLimitVA, bool? exportHardLimitEnable, MinMaxValueDto exportHardLimitW, bool? exportSoftLimitEnable, MinMaxValueDto exportSoftLimitW)
        {
            GenerationHardLimitEnable = generationHardLimitEnable;
            GenerationHardLimitVA = generationHardLimitVA;
            GenerationSoftLimitEnable = generationSoftLimitEnable;
            GenerationSoftLimitVA = generationSoftLimitVA;
            ExportHardLimitEnable = exportHardLimitEnable;
            ExportHardLimitW = exportHardLimitW;
            ExportSoftLimitEnable = exportSoftLimitEnable;
            ExportSoftLimitW = exportSoftLimitW;
        }

        public bool? GenerationHardLimitEnable { get; }
        public MinMaxValueDto GenerationHardLimitVA { get; }
        public bool? GenerationSoftLimitEnable { get; }
        public MinMaxValueDto GenerationSoftLimitVA { get; }
        public bool? ExportHardLimitEnable { get; }
        public MinMaxValueDto ExportHardLimitW { get; }
        public bool? ExportSoftLimitEnable { get; }
        public MinMaxValueDto ExportSoftLimitW { get; }
    }
}
