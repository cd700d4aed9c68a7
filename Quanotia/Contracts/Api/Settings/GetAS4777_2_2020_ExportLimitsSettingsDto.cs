/*
 * Read-only AS4777.2:2020 export limits: for both the hard and the soft limit, a nullable enable
 * flag and a MinMaxValueDto for the W value, all set once by the constructor.
 */
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings
{
    public class GetAS4777_2_2020_ExportLimitsSettingsDto : IGetAS4777_2_2020_ExportLimitsSettingsDto
    {
        public GetAS4777_2_2020_ExportLimitsSettingsDto(bool? exportHardLimitEnable, MinMaxValueDto exportHardLimitW, bool? exportSoftLimitEnable, MinMaxValueDto exportSoftLimitW)
        {
            ExportHardLimitEnable = exportHardLimitEnable;
            ExportHardLimitW = exportHardLimitW;
            ExportSoftLimitEnable = exportSoftLimitEnable;
            ExportSoftLimitW = exportSoftLimitW;
        }

        public bool? ExportHardLimitEnable { get; }
        public MinMaxValueDto ExportHardLimitW { get; }
        public bool? ExportSoftLimitEnable { get; }
        public MinMaxValueDto ExportSoftLimitW { get; }
    }
}
