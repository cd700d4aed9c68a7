using System.ComponentModel;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Represents the list of "safety country" settings that can be set in RD twin.    This is mostly supplied from the inverter.
    /// </summary>
    public enum SafetyCountryEnum
    {
        /// <summary>
        /// This only makes sense if you dont know about it.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// 240Vac / 50Hz / Italy
        /// </summary>
        Italy = 0,

        /// <summary>
        /// 230Vac / 50Hz / Czechia (Czech Republic)
        /// </summary>
        Czech = 1,

        /// <summary>
        /// 240Vac / 50Hz / Germany
        /// </summary>
        Germany = 2,

        /// <summary>
        /// 240Vac / 50Hz / Spain
        /// </summary>
        Spain = 3,

        /// <summary>
        /// 240Vac / 50Hz / Greece (mainland)
        /// </summary>
        GreeceMainland = 4,

        /// <summary>
        /// 230Vac / 50Hz / Denmark
        /// </summary>
        Danmark = 5,

        /// <summary>
        /// 230Vac / 50Hz / Belgium
        /// </summary>
        Belgium = 6,

        /// <summary>
        /// 230Vac / 50Hz / Romania
        /// </summary>
        Romania = 7,

        /// <summary>
        /// G83 standard (AndorGrid setting)
        /// </summary>
        G83_or_G59 = 8,

        /// <summary>
        /// Australian standard AS/NZS 4777.2 : 2015 - Setting is used when a 1-phase inverter is being commissioned in Australia
        /// </summary>
        Australia = 9,

        /// <summary>
        /// 230Vac / 50Hz / France
        /// </summary>
        France = 10,

        /// <summary>
        /// 230Vac/ 50Hz / China
        /// </summary>
        China = 11,

        /// <summary>
        /// The 60 Hz default inverter firmware setting
        /// </summary>
        Grid_Default60Hz = 12,

        /// <summary>
        /// 230Vac / 50Hz / Poland
        /// </summary>
        Poland = 13,

        /// <summary>
        /// South African standard
        /// </summary>
        South_Africa = 14,

        /// <summary>
        /// Setting to be used for AS4777-2 systems which are not on Australian domestic eSaver tariffs, for Rooftop Solar 
        /// </summary>
        AustraliaL = 15,

        /// <summary>
        /// Setting to be used in Brazil where a unique 240V China code is unavailable
        /// </summary>
        Brazil = 16,

        /// <summary>
        /// Used in MEA 240V systems
        /// </summary>
        Thailand_MEA = 17,

        /// <summary>
        /// THAILAND GRID PEA (VV Settings N030 Co-Generation, Unconditional, 240V)
        /// </summary>
        Thailand_PEA = 18,

        /// <summary>
        /// Used in AC coupling Mauritius Systems - Has freq / voltage arrangements 
        /// </summary>
        Mauritius = 19,

        /// <summary>
        /// Netherlands Category B and non D217
        /// </summary>
        Holland = 20,

        /// <summary>
        /// 240Vac / 50Hz / Northern Ireland (VDE0126-1-1)
        /// </summary>
        Northern_Ireland = 21,

        /// <summary>
        /// GBT 19964-2012
        /// </summary>
        中国标准较高压 = 22,

        /// <summary>
        /// France 50Hz / France VFR2012
        /// </summary>
        French_50Hz = 23,

        /// <summary>
        /// France 60Hz / France VFR2012
        /// </summary>
        French_60Hz = 24,

        /// <summary>
        /// Australia Ergon, for isolated networks in Qsld/NSW/Vic (Victoria not yet tested)
        /// </summary>
        [Description("Australia Ergon")]
        Australia_Ergon = 25,

        /// <summary>
        /// As per AS/NZS 4777.2:2015
        /// </summary>
        [Description("Australia Energex")]
        Australia_Energex = 26,

        /// <summary>
        /// Effective May 1st 2019
        /// Maintains identical parameters to AS4777 but expands grid-forming parameters when isolated. Required to comply with the requirements of the Pilbara distribution connection standard (the ‘Pilbara standard’), which are similar to the Australian National Electricity Rules (NER) in terms of allowable network frequency for banking formation, but does not permit network voltage and frequency control curves required for 4777.2
        /// As listed in QuanotiaX, "HorizonPower"
        /// </summary>
        [Description("Horizon Power")]
        AUHorizon = 68,

        /// <summary>
        /// 20 Amp line and 16 Amp body. See NL C14/8
        /// </summary>
        Holland_16_20A = 27,

        /// <summary>
        /// Korean Standard
        /// </summary>
        Korea = 28,

        /// <summary>
        /// China electric power plant 230Vac / 50Hz / China station
        /// </summary>
        China_Station = 29,

        /// <summary>
        /// Austria TOR 240Vac / 50Hz / Austria
        /// </summary>
        Austria = 30,

        /// <summary>
        /// India G83 240Vac / 50Hz / India
        /// </summary>
        India = 31,

        /// <summary>
        /// The default 50 hz value for most firmware version
        /// </summary>
        Grid_Default50Hz = 32,

        /// <summary>
        /// Values are explicit because they must match the inverter's numbering, which is not in
        /// declaration order.
        /// </summary>
        Warehouse = 33,

        /// <summary>
        /// Type 1, Fixed 60Hz
        /// </summary>
        Philippines = 34,

        /// <summary>
        /// Irish standards
        /// </summary>
        Ireland = 35,

        /// <summary>
        /// Type 1, Fixed 60Hz
        /// </summary>
        Taiwan = 36,

        /// <summary>
        /// CLass 1 - Since Quanotia 2.5.3
        /// </summary>
        Bulgaria = 37,

        /// <summary>
        /// Class 6 - Fixed 60Hz
        /// </summary>
        Barbados = 38,

        /// <summary>
        /// GBT 19964-2012 6KV
        /// </summary>
        中国标准最高压 = 39,

        /// <summary>
        /// Uses the UVMax pick up at 265V as per G59/3, used in the UK Current CCS PN3548. It could also be used by others with a similar requirement, e.g. in Europe. Has a linked line-neutral value.
        /// </summary>
        G59_3 = 40,

        /// <summary>
        /// Sweden 230Vac / 50Hz / Sweden
        /// </summary>
        Sweden = 41,

        /// <summary>
        /// Chile 
        /// </summary>
        Chile = 42,

        /// <summary>
        /// LV Brazilian Standards
        /// </summary>
        Brazil_LV = 43,

        /// <summary>
        /// Members with a Description attribute carry a display name that differs from the
        /// identifier.
        /// </summary>
        [Description("New Zealand")]
        NewZealand = 44,

        /// <summary>
        /// 208 Vac Grid Default60Hz
        /// </summary>
        IEEE1547_208Vac = 45,

        /// <summary>
        /// 220 Vac Grid Default60Hz
        /// </summary>
        IEEE1547_220Vac = 46,

        /// <summary>
        /// 240 Vac Grid Default60Hz
        /// </summary>
        IEEE1547_240Vac = 47,

        /// <summary>
        /// 120 Vac 60Hz Grid Default60Hz
        /// </summary>
        LV_Default60Hz = 48,

        /// <summary>
        /// 120 Vac 50Hz Grid Default50Hz
        /// </summary>
        LV_Default50Hz = 49,

        /// <summary>
        /// Western Power
        /// </summary>
        [Description("Australia Western")]
        Australia_Western = 50,

        /// <summary>
        /// Australia microgrid UVRT with DRMS Enabled
        /// </summary>
        [Description("Microgrid")]
        AU_MicroGrid = 51,

        /// <summary>
        /// JP_50Hz
        /// </summary>
        JP_50Hz = 52,

        /// <summary>
        /// JP_60Hz
        /// </summary>
        JP_60Hz = 53,

        India_Higher = 54,

        /// <summary>
        /// DEWA_LV_415V - UAE
        /// </summary>
        DEWA_LV = 55,

        /// <summary>
        /// DEWA_MV_415V - UAE
        /// </summary>
        DEWA_MV = 56,

        /// <summary>
        /// Slovakia - identical to Czech
        /// </summary>
        Slovakia = 57,

        /// <summary>
        /// AUHorizon uses 68 out of sequence, so the highest value here is not the member count.
        /// </summary>
        GreenGrid = 58,
    }
}
