namespace Cloud.Entities.EntityHelpers
{
    /// <summary>
    /// Values carry no explicit numbers, so each member's integer is its position; reordering
    /// changes what stored or serialized numbers mean.
    /// </summary>
    public enum FanMode
    {
        Auto,
        On,
        Off,
    }

    /// <summary>
    /// BatteryManufacturer values are not changed for legacy support.
    /// </summary>
    public enum BatteryManufacturer
    {
        None = 0,
        Unknown = 1,
        Custom = 2,
        /// <summary>
        /// Manufacturer codes are spaced in hundreds so each one's models in BatteryModel share its
        /// leading digit, e.g. LG 300 and its models 301 to 307.
        /// </summary>
        LG = 300, // @Deprecated
        Pylon = 400, // @Deprecated
        /// <summary>
        /// Deprecated entries stay because stored numbers may still refer to them.
        /// </summary>
        LeadAcid = 500,
        SimpliPHi = 600,
        Redflow = 700,
        Aquion = 800,
    };

    /// <summary>
    /// BatteryModel values are not changed for legacy support.
    /// </summary>
    public enum BatteryModel
    {
        /// <summary>
        /// Each model value is its manufacturer code plus a small sequence number, e.g. Pylon 400
        /// gives Pylon_US3000B as 405.
        /// </summary>
        None = 0,
        Unknown = 1,
        Custom = 2,
        LG_RESU_6_4Ex = 301,
        LG_RESU_3_3 = 302,
        LG_RESU_6_5 = 303,
        LG_RESU_10 = 304,
        LG_RESU_Plus = 305,
        LG_M48063P3S = 306,
        LG_M48126P3S = 307,
        Pylon_US2000A = 401,
        Pylon_US2000B = 402,
        Pylon_US2000BPlus = 403,
        Pylon_US3000A = 404,
        Pylon_US3000B = 405,
        LeadAcid_Flooded = 501,
        LeadAcid_Sealed = 502,
        SimpliPHi_2_6 = 601,
        SimpliPHi_3_4 = 602,
        Redflow_V1 = 701,
        Aquion_S20P = 801,
        Aquion_S30 = 802,
        Aquion_Aspen_48S_2_2 = 803,
    };

    /// <summary>
    /// batt_type_index
    /// in our data structure
    /// </summary>
    public enum BattType
    {
        /// <summary>
        /// These numbers follow a separate index scheme and do not match BatteryModel, e.g.
        /// SimpliPHi_3_4 is 18 here but 602 there; map between them by name.
        /// </summary>
        None = 0,
        Unknown = 1,
        Lead_Acid_Flooded = 2,
        Lead_Acid_Sealed = 3,
        SimpliPHi_2_6 = 4,
        Pylon_US2000A = 5,
        Pylon_US2000B = 6,
        Pylon_US2000BPlus = 7,
        Pylon_US3000A = 8,
        Pylon_US3000B = 9,
        /// <summary>
        /// Entries with a leading underscore are marked as UI only.
        /// </summary>
        _Pylon_V2 = 10, // UI only
        LG_Resu_V1 = 11,
        _LG_V2 = 12, // UI only
        Redflow_V1 = 13,
        AquionS20P = 14,
        AquionS30 = 15,
        AquionAspen48S2_2 = 16,
        Custom = 17,
        SimpliPHi_3_4 = 18,
    }

    /// <summary>
    /// battery_index
    /// DEPRECATED in favour of BattType
    /// </summary>
    public enum BatteryIndex
    {
        /// <summary>
        /// Only one member exists, so any stored battery_index other than zero has no named value.
        /// </summary>
        Lithium_Ion = 0,
    }
}
