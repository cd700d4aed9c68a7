/*
 * Write view of AS4777 export limits: hard and soft limits, each a nullable enable flag plus
 * nullable Watt.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public interface ISetAS4777_2_2020_ExportLimitSettingsDto
    {
        bool? ExportHardLimitEnable { get; }
        Watt? ExportHardLimitW { get; }
        bool? ExportSoftLimitEnable { get; }
        Watt? ExportSoftLimitW { get; }
    }
}
