/*
 * Setting change that sets one export limit state from GoodWeSiteExportLimitType together with an
 * optional watt value.
 */
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public class AS4777_2_2020_GoodWeExportLimitChangeRequestDto : SettingChangeRequestDto
    {
        public GoodWeSiteExportLimitType ExportLimitState { get; set; }
        public Watt? ExportLimitW { get; set; }
    }
}
