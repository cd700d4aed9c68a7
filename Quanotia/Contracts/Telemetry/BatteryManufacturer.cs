/*
 * Names the numeric codes that telemetry carries for battery type, battery protocol, hardware
 * warnings, controlled-load state and grid country settings. Each enum fixes an underlying integer
 * size, so a raw register value casts straight to it. A number with no listed member still casts
 * without error, but it prints as its digits and fails Enum.IsDefined.
 */
namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// The ushort backing makes this a 16-bit code. Every value from 0 to 102 has a member, with 0
    /// meaning no battery, so Enum.IsDefined is true across that whole range.
    /// </summary>
    public enum BatteryManufacturer: ushort
    {
        NoBattery = 0,
        PYLON_LV = 1,
        UserDefined = 2,
        B_BOX_LV = 3,
        DynessLV = 4,
        PureDrive_LV = 5,
        LGChem_LV = 6,
        AoBo_LV = 7,
        JiaWei_LV = 8,
        WECO_LV = 9,
        FreedomWon_LV = 10,
        Soluna_LV = 11,
        GSL_LV = 12,
        Rita_LV = 13,
        RiShengGSEnergySunrise_LV = 14,
        Alpha_LV = 15,
        CATLUZ_ENERGY_CATL_LV = 16,
        ATL_LV = 17,
        Zeta_LV = 18,
        Highstar_LV = 19,
        KODAK_LV = 20,
        FOX_LV = 21,
        EXIDE_LV = 22,
        HD_Energy_LV = 23,
        DLGPytes_LV = 24,
        ARVIO_LV = 25,
        PAND_LV = 26,
        WANKE_LV = 27,
        Dowell_LV = 28,
        ROSEN_ESSRongsheng = 29,
        ZRGPZhongruiGreenEnergy_LV = 30,
        NaradaSouthernMetropolis = 31,
        BST_LV = 32,
        Cegasa_LV = 33,
        Meterboost = 34,
        MOURA = 35,
        Tecloman_LV = 36,
        UpowerUE_H = 37,
        UpowerEU_I = 38,
        SUNWODA_LV = 39,
        CFE_LV = 40,
        DMEGC_Hengdian_Dongci_LV = 41,
        J_Pack_LVJAHaibo_LV = 42,
        HY4850GuizhouJiaying_LV = 43,
        AMPACEXinneng_an = 44,
        JohnRay_LV = 45,
        GSO = 46,
        YOSHOPOEraNebula_LV = 47,
        Hubble = 48,
        AlpSolarr_LV = 49,
        Haier_LV = 50,
        NAHUI_LV = 51,
        FEB = 52,
        Shoto = 53,
        KG = 54,
        Duracell = 55,
        NBZK_LV = 56,
        STELTEC_LV = 57,
        FLS_LV = 58,
        Desay_LV = 59,
        Greenway_LV = 60,
        ETower = 61,
        /// <summary>
        /// The Reserve062 through Reserve097 placeholders fill the gap up to 98, so a code in that
        /// span still converts to a name instead of bare digits.
        /// </summary>
        Reserve062 = 62,
        Reserve063 = 63,
        Reserve064 = 64,
        Reserve065 = 65,
        Reserve066 = 66,
        Reserve067 = 67,
        Reserve068 = 68,
        Reserve069 = 69,
        Reserve070 = 70,
        Reserve071 = 71,
        Reserve072 = 72,
        Reserve073 = 73,
        Reserve074 = 74,
        Reserve075 = 75,
        Reserve076 = 76,
        Reserve077 = 77,
        Reserve078 = 78,
        Reserve079 = 79,
        Reserve080 = 80,
        Reserve081 = 81,
        Reserve082_FD = 82,
        Reserve083 = 83,
        Reserve084 = 84,
        Reserve085 = 85,
        Reserve086 = 86,
        Reserve087 = 87,
        Reserve088 = 88,
        Reserve089 = 89,
        Reserve090 = 90,
        Reserve091 = 91,
        Reserve092 = 92,
        Reserve093 = 93,
        Reserve094 = 94,
        Reserve095 = 95,
        Reserve096 = 96,
        Reserve097 = 97,
        LithiumBatteryRS485_LV = 98,
        GeneralLiBat_LV = 99,
        LeadAcidBattery = 100,
        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot begin with a digit.
        /// </summary>
        _48V_LiBat_LV = 101,



        _51_2V_LiBat_LV = 102
    }

    /// <summary>
    /// The codes here are sparse: 0, 2, 20, 21, 22 and 26. A raw value such as 1 still casts, but
    /// ToString returns "1" and no member matches it.
    /// </summary>
    public enum BatteryProtocolH2 : ushort
    {
        NoBattery = 0,
        LeadAcidBattery = 2,
        Dyness = 20,
        Pylon = 21,
        B2_SAJ = 22,
        RED_P1_BMSHV = 26
    }

    /// <summary>
    /// This is a plain sequential code from 0 to 8, not a bit set. A raw value of 3 therefore reads
    /// as BatteryOverCurrent_HW, not as PV1_OverCurrent_HW and PV2_OverCurrent_HW combined.
    /// </summary>
    public enum CPLDWarningCode : ushort
    {
        None = 0,
        PV1_OverCurrent_HW = 1,
        PV2_OverCurrent_HW = 2,
        BatteryOverCurrent_HW = 3,
        BusOverVoltage_HW = 4,
        L1_InvOverCurr_HW = 5,
        L2_InvOverCurr_HW = 6,
        L3_InvOverCurr_HW = 7,
        BatteryRelayFailure = 8
    }

    /// <summary>
    /// No base type is given, so this enum is int-backed. Code 1 has no member, and
    /// default(ControlledLoadState) is Unspecified because Unspecified is 0.
    /// </summary>
    public enum ControlledLoadState
    {
        /// <summary>
        /// Entity does not have the concept of this state - ie micro EMS does not switch feed in power
        /// </summary>
        Unspecified = 0,
        Neutral = 2,
        DelayOff = 3,
        RequestOff = 4,
        Off = 5,
        DelayOn = 6,
        RequestOn = 7,
        On = 8,
        ForceOn = 9,
        ForceOff = 10,
    }

    /// <summary>
    /// The byte backing limits codes to 0–255, and Unknown takes the top value, 255. Codes 59 to 67
    /// have no member.
    /// </summary>
    public enum Country: byte
    {
        Italy = 0,
        Czech = 1,
        Germany = 2,
        Spain = 3,
        GreeceMainland = 4,
        Denmark = 5,
        Belgium = 6,
        RomaniaSpecial = 7,
        G83Spec = 8,
        Australia = 9,
        France = 10,
        China = 11,
        America = 12,
        Poland = 13,
        SouthAfrica = 14,
        Australia_L = 15,
        Brazil = 16,
        ThailandM = 17,
        ThailandP = 18,
        Mauritius = 19,
        Holland = 20,
        Northern_Ireland = 21,
        China_High_Pressure = 22,
        France_50KhZ = 23,
        France_60KhZ = 24,
        Australia_Ergon = 25,
        Australia_Energex = 26,
        Holland_16_or_20_Amp = 27,
        Korea = 28,
        China_Station = 29,
        Austria = 30,
        India = 31,
        Grid_Default_50Hz = 32,
        Warehouse = 33,
        Phillipines = 34,
        Ireland = 35,
        Taiwan = 36,
        Bulgaria = 37,
        Barbados = 38,
        China_Max_Pressure = 39,
        G59_3 = 40,
        Sweden = 41,
        Chile = 42,
        Brazil_Low_Voltage = 43,
        New_Zealand = 44,
        IEEE1547_208Vac = 45,
        IEEE1547_220Vac = 46,
        IEEE1547_240Vac = 47,
        Default_60HzLowVolt = 48,
        Default_50HzLowVolt = 49,
        AustraliaWestern = 50,
        AUMicroGrid = 51,
        Japan50Hz = 52,
        Japan60Hz = 53,
        IndiaHigher = 54,
        DewaLowVolt = 55,
        DewaMediumVolt = 56,
        Slovakia = 57,
        GreenGrid = 58,
        AUHorizon = 68,
        Unknown = 255
    }
}
