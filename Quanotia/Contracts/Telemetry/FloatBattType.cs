/*
 * Battery type codes stored as a ushort; these are distinct values, not flags, so a value names
 * one type.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum FloatBattType : ushort
    {
        LeadAcidSettings = 0,
        LiIon_BBox2_5 = 1,
        LiIon_BBox5_0 = 2,
        LiIon_BBox7_5 = 3,
        LiIon_BBox10 = 4,
        LiIon_BBox12_5 = 5,
        LiIon_LGResu6_4Ex = 6,
        LiIon_LGResu10 = 7,
        LiIon_LGResu6_5 = 8,
        LiIon_PylonUSB2000A = 10,
        LiIon_PylonUSB2000B_x1 = 11,
        LiIon_PylonUSB2000B_x2 = 12,
        LiIon_PylonUSB2000B_x3 = 13,
        LiIon_PylonUSB2000B_x4 = 14,
        VRLAB_Hoppecke_SunPPack11 = 15,
        LiIon_GCL_5_6Kwh = 17,
        LiIon_FactoryBatt_x1 = 18,
        LiIon_FactoryBatt_x2 = 19,
        VRLAB_Default = 20,
        LiIon_GCL_5_6Kwh_x2 = 31,
        LiIon_GCL_5_6Kwh_x3 = 32,
        LiIon_GCL_5_6Kwh_x4 = 33,
        /// <summary>
        /// Codes 9, 16, 21 to 30 and 34 to 251 have no name; casting such a number still compiles
        /// and gives an unnamed value.
        /// </summary>
        BMSBattery = 252,
        EMSBattery = 505
    }
}
