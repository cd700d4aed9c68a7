/*
 * Setting change that elects which CT aligns with third-party export, or null.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class ThirdPartyCtElectionRequestDto : SettingChangeRequestDto
    {
        public ThirdPartyExportCt? CtAlignedWithThirdPartyExport { get; set; }
    }
}
