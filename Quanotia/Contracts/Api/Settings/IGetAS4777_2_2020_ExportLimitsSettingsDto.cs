/*
 * Read view of AS4777 export limits: hard and soft nullable enable flags, each paired with a
 * MinMaxValueDto.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public interface IGetAS4777_2_2020_ExportLimitsSettingsDto
    {
        bool? ExportHardLimitEnable { get; }
        MinMaxValueDto ExportHardLimitW { get; }
        bool? ExportSoftLimitEnable { get; }
        MinMaxValueDto ExportSoftLimitW { get; }
    }
}
