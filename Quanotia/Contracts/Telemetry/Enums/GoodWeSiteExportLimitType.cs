namespace Quanotia.Contracts.Telemetry.Enums
{
    /// <summary>
    /// Copied From Goodwe DefaultState, may not be completely usefull for us.
    /// </summary>
    public enum GoodWeSiteExportLimitType
    {
        /// To simulate Default in headless state
        NoLimit = 0,
        /// Limit Export without dropping inverters off
        SoftLimit = 1,
        /// Limit Export by turning inverters off
        HardLimit = 2,
        /// Special set by goodwe for strategy
        GoodWeSpecial = 3,
        /// Flexible Soft Limit Export, an experimental feature that may cause issues
        FlexibleSoftLimit = 4,
        /// Limit Export by apparent power (VA)
        ApparentPower_VA = 5
    }
}
