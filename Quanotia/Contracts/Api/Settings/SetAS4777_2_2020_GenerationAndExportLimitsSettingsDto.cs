/*
 * Immutable carrier for optional AS4777.2:2020 limits: generation hard and soft limits in
 * volt-amps and export hard and soft limits in watts. It implements both the generation-limit and
 * the export-limit settings interfaces, so one instance can be passed where either is expected.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public class SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto : ISetAS4777_2_2020_GenerationLimitSettingsDto, ISetAS4777_2_2020_ExportLimitSettingsDto
    {
        /// <summary>
        /// Each argument is nullable and is stored as given, with no validation and no check that
        /// an enable flag matches its limit value.
        /// </summary>
        public SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto(bool? generationHardLimitEnable, VoltAmps? generationHardLimitVA, bool? generationSoftLimitEnable, VoltAmps? generationSoftLimitVA,
                                                                     bool? exportHardLimitEnable, Watt? exportHardLimitW, bool? exportSoftLimitEnable, Watt? exportSoftLimitW)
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

        /// <summary>
        /// Getter-only, so values are fixed once constructed.
        /// </summary>
        public bool? GenerationHardLimitEnable { get; }
        public VoltAmps? GenerationHardLimitVA { get; }
        public bool? GenerationSoftLimitEnable { get; }
        public VoltAmps? GenerationSoftLimitVA { get; }

        /// <summary>
        /// Export limits use Watt, unlike the VoltAmps generation limits above.
        /// </summary>
        public bool? ExportHardLimitEnable { get; }
        public Watt? ExportHardLimitW { get; }
        public bool? ExportSoftLimitEnable { get; }
        public Watt? ExportSoftLimitW { get; }
    }
}
