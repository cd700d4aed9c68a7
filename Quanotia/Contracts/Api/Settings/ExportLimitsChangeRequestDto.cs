/*
 * Setting change for generation and export hard and soft limits. None of its fields is nullable,
 * so a field that is never set sends false or the default VoltAmps or Watt value rather than being
 * omitted.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public class ExportLimitsChangeRequestDto : SettingChangeRequestDto
    {
        public bool GenerationHardLimitEnabled { get; set; }
        public VoltAmps GenerationHardLimitPower { get; set; }
        public bool GenerationSoftLimitEnabled { get; set; }
        public VoltAmps GenerationSoftlimitPower { get; set; }
        public bool ExportHardLimitEnabled { get; set; }
        public Watt ExportHardLimitPower { get; set; }
        public bool ExportSoftLimitEnabled { get; set; }
        public Watt ExportSoftLimitPower { get; set; }
    }
}
