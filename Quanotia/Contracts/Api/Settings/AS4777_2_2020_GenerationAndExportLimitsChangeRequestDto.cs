/*
 * Setting change that joins the generation limits in VoltAmps with the export limits in Watt in
 * one request. Every enable flag and every value is nullable, so a request can carry any subset of
 * them.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public class AS4777_2_2020_GenerationAndExportLimitsChangeRequestDto : SettingChangeRequestDto
    {
        public bool? GenerationHardLimitEnable { get; set; }
        public VoltAmps? GenerationHardLimitVA { get; set; }

        public bool? GenerationSoftLimitEnable { get; set; }
        public VoltAmps? GenerationSoftLimitVA { get; set; }

        public bool? ExportHardLimitEnable { get; set; }
        public Watt? ExportHardLimitW { get; set; }

        public bool? ExportSoftLimitEnable { get; set; }
        public Watt? ExportSoftLimitW { get; set; }
    }
}
