/*
 * Setting change that says whether the site needs an export limit and, optionally, how many watts.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public class SiteExportLimitChangeRequestDto : SettingChangeRequestDto
    {
        public bool DoesSiteRequireExportLimit { get; set; }
        public Watt? SiteExportLimit { get; set; }
    }
}
