/*
 * Lists settings types, each tagged with a boolean SettingsType attribute; None and ESETSG carry
 * false, the rest true.
 */
namespace Quanotia.Contracts.Api.Metadata
{
    public enum SettingsType
    {
        [SettingsType(false)]
        None,
        [SettingsType(false)]
        ESETSG,
        [SettingsType(true)]
        SG,
        [SettingsType(true)]
        ESG,
        [SettingsType(true)]
        EH1P,
        [SettingsType(true)]
        HVH3P,
        [SettingsType(true)]
        ESGen2,
    }
}
