namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// THERE IS NO CONNECTION BETWEEN THESE ENUMS AT CURRENT.
    /// THESE ARE A SET OF MADE UP LOGICAL SETTINGS THAT ARE USED
    /// BY UI AND APPS.
    /// </summary>
    public enum UniversalSettingId
    {
        /// <summary>
        /// Members have no explicit values. Inserting or reordering shifts the number behind every
        /// later member, so add new ids at the end.
        /// </summary>
        ShadowScan,
        GridProfile,

        /// <summary>
        /// Requires params "enabled" and %power%
        /// </summary>
        SiteExportLimit,
        
        /// <summary>
        /// Note that this sets the power factor from 0.8 to 1.2 where 1.2 is equivalent
        /// to -0.8. This matches the way SolArk does it and thus it behaves correctly
        /// for parametric generation.
        /// </summary>
        PowerFactor,

        RelaySettings,
        BatterySettings,
        DualPathBatterySettings,
        TelemetryPeriod,
        CtFlip,
        ACCoupled,
        ThirdPartyCtElection,
        AS4777_2_GenerationAndExportLimits,
        AS4777_2_GenerationLimits,
        AS4777_2_ExportLimits,
        AS4777_2_GoodWeExportLimit,
        SmartRelaySettings,
        TimeZoneAliasSettings,
        DredSettings,
        /// <summary>
        /// This is particularly useful for unbundling the soft site export limit and the soft site generation limit
        /// which are unfortunately wrapped in one "setting" that we want to apply as two seperate changes so we can
        /// collate them under one change request.
        /// </summary>
        SiteCoordinator,
        SmartLoadControl,
        DataTest,
        MeterTestSettings,
    }
}
