/*
 * Lists the inverter and battery models a device can report, keyed by explicit uint values that
 * stay fixed when members are added or reordered. Inverter members carry three attributes: a
 * model-number string, a Display group and short name, and a Model pairing of board type with
 * settings type. Battery members carry no attributes at all. Several members share one
 * model-number string yet differ in value or settings type, so going from a model-number string
 * back to a member is not one to one, while every numeric value shown is distinct.
 */
using Quanotia.Contracts.Api.Metadata;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.HardwareConfigurations
{
    public enum HardwareModel : uint
    {
        /// <summary>
        /// Unknown and Unsupported share the same model-number string and the same Ouija/None
        /// pairing and differ only in value, so code that must tell them apart has to compare the
        /// enum value itself, not its attributes.
        /// </summary>
        [ModelNumber("Unknown")]
        [Model(BoardType.Ouija, SettingsType.None)]
        Unknown = 0,

        [ModelNumber("Unknown")]
        [Model(BoardType.Ouija, SettingsType.None)]
        Unsupported = 1,

        /// <summary>
        /// None is not the zero value; default(HardwareModel) is Unknown. None reports the SH4600
        /// model number and the Smart Hybrid group but SettingsType.None, where SH4600 (10) has
        /// ESETSG.
        /// </summary>
        [ModelNumber("SH4600")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.Ouija, SettingsType.None)]
        None = 5,

        [ModelNumber("SH4600")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        SH4600 = 10,

        [ModelNumber("SH5000")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        SH5000 = 11,

        /// <summary>
        /// SH5000v2 (12) carries exactly the same three attributes as SH5000 (11), so anything read
        /// from the attributes cannot tell the two apart.
        /// </summary>
        [ModelNumber("SH5000")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        SH5000v2 = 12,

        [ModelNumber("SH5000_N")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        SH5000_N = 13,

        /// <summary>
        /// SH5000_G3 and SH6000_G3 use the EMSPro board with ESG settings; EH1P5K (200) and EH1P6K
        /// (201) reuse these two model-number strings but pair them with EH1P settings.
        /// </summary>
        [ModelNumber("SH5000-G3")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.EMSPro, SettingsType.ESG)]
        SH5000_G3 = 14,

        [ModelNumber("SH6000-G3")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.EMSPro, SettingsType.ESG)]
        SH6000_G3 = 15,

        /// <summary>
        /// GW10K_ET (20), ST10000 (22) and GW10KL_ET (23) all carry identical attributes with model
        /// number ST10000.
        /// </summary>
        [ModelNumber("ST10000")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        GW10K_ET = 20,

        /// <summary>
        /// GW10K_BT and GW10KL_BT have no Display attribute and report model number Unknown, yet
        /// they keep the Ouija/ESETSG pairing, unlike the Unknown member, whose settings type is
        /// None.
        /// </summary>
        [ModelNumber("Unknown")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        GW10K_BT = 21,

        [ModelNumber("ST10000")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        ST10000 = 22,

        [ModelNumber("ST10000")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        GW10KL_ET = 23,

        [ModelNumber("Unknown")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        GW10KL_BT = 24,

        /// <summary>
        /// Value 26 is skipped. The three _N three-phase members (25, 27, 28) share model number
        /// ST10000_N.
        /// </summary>
        [ModelNumber("ST10000_N")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        GW10K_ET_N = 25,

        [ModelNumber("ST10000_N")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        ST10000_N = 27,

        [ModelNumber("ST10000_N")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        GW10KL_ET_N = 28,

        /// <summary>
        /// SB7200 (31), GW5000_BH (32) and GW6000_BH (33) all report model number SB7200 under the
        /// Smart Battery group.
        /// </summary>
        [ModelNumber("SB7200")]
        [Display(GroupName = "Smart Battery", ShortName = "SB")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        SB7200 = 31,

        [ModelNumber("SB7200")]
        [Display(GroupName = "Smart Battery", ShortName = "SB")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        GW5000_BH = 32,

        [ModelNumber("SB7200")]
        [Display(GroupName = "Smart Battery", ShortName = "SB")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        GW6000_BH = 33,

        [ModelNumber("SB9600")]
        [Display(GroupName = "Smart Battery", ShortName = "SB")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        SB9600 = 34,

        [ModelNumber("SB14200")]
        [Display(GroupName = "Smart Battery", ShortName = "SB")]
        [Model(BoardType.Ouija, SettingsType.ESETSG)]
        SB14200 = 35,

#region EMSv2

        #region SGs
        /// <summary>
        /// Every member in the SGs region pairs the EMS board with SG settings. Values 55 and 58 to
        /// 60 are unused, and each _N variant (61 to 64) sits ten above its base model (51 to 54).
        /// </summary>
        [ModelNumber("SI5000")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        SI5000 = 51,

        [ModelNumber("SI6000")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        SI6000 = 52,

        [ModelNumber("SI8000")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        SI8000 = 53,

        [ModelNumber("SI10000")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        SI10000 = 54,

        /// <summary>
        /// The RED-I3 models keep the Smart Inverter group and the SI short name, even though their
        /// model-number prefix differs.
        /// </summary>
        [ModelNumber("RED-I3-T10")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        RED_I3_T10 = 56,

        [ModelNumber("RED-I3-T15")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        RED_I3_T15 = 57,

        [ModelNumber("SI5000_N")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        SI5000_N = 61,

        [ModelNumber("SI6000_N")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        SI6000_N = 62,

        [ModelNumber("SI8000_N")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        SI8000_N = 63,

        [ModelNumber("SI10000_N")]
        [Display(GroupName = "Smart Inverter", ShortName = "SI")]
        [Model(BoardType.EMS, SettingsType.SG)]
        SI10000_N = 64,
        #endregion

        #region ES1P
        [ModelNumber("SH5000-G3")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.EMSPro, SettingsType.EH1P)]
        EH1P5K = 200,

        [ModelNumber("SH6000-G3")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.EMSPro, SettingsType.EH1P)]
        EH1P6K = 201,
        #endregion

        #region ESHV
        /// <summary>
        /// All eight HVH3P members use EMSPro, but their display groups split: the S models (206 to
        /// 209) are Smart Hybrid/SH, and the T models (210 to 213) are Smart Three Phase/ST.
        /// </summary>
        [ModelNumber("RED-H3-S5HV")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.EMSPro, SettingsType.HVH3P)]
        RED_H3_S5HV = 206,

        [ModelNumber("RED-H3-S6HV")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.EMSPro, SettingsType.HVH3P)]
        RED_H3_S6HV = 207,

        [ModelNumber("RED-H3-S8HV")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.EMSPro, SettingsType.HVH3P)]
        RED_H3_S8HV = 208,

        [ModelNumber("RED-H3-S10HV")]
        [Display(GroupName = "Smart Hybrid", ShortName = "SH")]
        [Model(BoardType.EMSPro, SettingsType.HVH3P)]
        RED_H3_S10HV = 209,

        [ModelNumber("RED-H3-T10HV")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.EMSPro, SettingsType.HVH3P)]
        RED_H3_T10HV = 210,

        [ModelNumber("RED-H3-T15HV")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.EMSPro, SettingsType.HVH3P)]
        RED_H3_T15HV = 211,

        [ModelNumber("RED-H3-T20HV")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.EMSPro, SettingsType.HVH3P)]
        RED_H3_T20HV = 212,

        [ModelNumber("RED-H3-T30HV")]
        [Display(GroupName = "Smart Three Phase", ShortName = "ST")]
        [Model(BoardType.EMSPro, SettingsType.HVH3P)]
        RED_H3_T30HV = 213,
        #endregion

#endregion

#region HardwareConfiguration_Batteries
        /// <summary>
        /// Battery members have no model-number, Display or Model attribute to read. Their values
        /// (100 to 115) fall between the SG inverters and the ES1P group, so numeric order does not
        /// follow region order. A new member of either kind must avoid every number already used in
        /// both regions.
        /// </summary>
        Pylon2000 = 100,
        Pylon2000A = 101,
        Pylon2000B = 102,
        Pylon3000B = 103,
        LG_RESU_3_3 = 104,
        LG_RESU_6_5 = 105,
        LG_RESU_10 = 106,
        LGM48_3_3 = 107,
        Pylon5000 = 108,
        PylonLV = 109,
        PylonUS = 110,
        PylonUS5000 = 111,
        US5000 = 112,
        US3000C = 113,
        US2KBPL = 114,
        US3000A = 115,

        RED_R1_5000LV = 130,

        RED_P1_7000HV = 150,

        /// <summary>
        /// PylonHV (1000) and Pylon3000C (1004) sit far above the other values, and 1001 to 1003
        /// are unused.
        /// </summary>
        PylonHV = 1000,
        Pylon3000C = 1004,
#endregion
    }
}
