/*
 * Setting change for export hard and soft limits in watts, where a null field is one the request
 * leaves out.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public class AS4777_2_2020_ExportLimitChangeRequestDto : SettingChangeRequestDto
    {
        public bool? ExportHardLimitEnable { get; set; }
        public Watt? ExportHardLimitW { get; set; }
        public bool? ExportSoftLimitEnable { get; set; }
        public Watt? ExportSoftLimitW { get; set; }
    }
}
