namespace Quanotia.Contracts.Telemetry.Enums
{
    /// <summary>
    /// The values match the first three of GoodWeSiteExportLimitType.
    /// </summary>
    public enum GoodWeSiteGenerationLimitType
    {
        /// <summary> To simulate Default in headless state </summary>
        NoLimit = 0,
        /// <summary> Limit Export without dropping inverters off </summary>
        SoftLimit = 1,
        /// <summary> Limit Export by turning inverters off </summary>
        HardLimit = 2
    }
}
