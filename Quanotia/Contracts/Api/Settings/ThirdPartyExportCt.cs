namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// Light table from DeviceConstants.STANDARD_CONTROL_CT1, etc. This enum is legacy,
    /// please avoid using it.
    /// </summary>
    public  enum ThirdPartyExportCt
    {
        /// <summary>
        /// Numbering starts at 1 to match the CT numbering, so 0 has no member.
        /// </summary>
        Ct1 = 1,
        Ct2 = 2,
        Ct3 = 3
    }
}
