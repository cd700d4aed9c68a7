namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Values run from 0x00 to 0x20 with no gaps. The trailing comments give the region each
    /// standard applies to.
    /// </summary>
    public enum NationalStandards : ushort
    {
        G83_2_G59_3 = 0x0000,// UK
        UL_240V = 0x0001,// US
        VDE0126 = 0x0002,// Europe
        AS4777 = 0x0003,// AU
        AS4777_NQ = 0x0004,// AU
        CQC = 0x0005,// China
        ENEL = 0x0006,// Italy
        UL_208V = 0x0007,// US
        MEX_CFE = 0x0008,// Mexico
        Custom = 0x0009,// Manually Fine-Tune Settings
        VDE4105 = 0x000A,// Germany
        EN50438DK = 0x000B,// Denmark
        EN50438IE = 0x000C,// Ireland
        EN50438NL = 0x000D,// Netherlands
        EN50438T = 0x000E,// Turkey
        EN50438L = 0x000F,// Portugal
        UL_240V_A = 0x0010,// US
        UL_208V_A = 0x0011,// US
        BRAZIL = 0x0012,// Brazil
        /// <summary>
        /// AUS_Q_0_9 and AUS_Q_0_8 differ only in the Q value limit, 0.9 against 0.8.
        /// </summary>
        AUS_Q_0_9 = 0x0013,// Australian standard AS 4777.2:2020 Australian region Q value limited to 0.9
        AUS_Q_0_8 = 0x0014,// Australian standard AS 4777.2:2020 Australian region Q value limited to 0.8
        G83_1 = 0x0015,// G83/1
        RD1699B = 0x0016,// RD1699/1-5
        IEC61727 = 0x0017,
        G59_3 = 0x0018,// G59/3
        UL_HECO = 0x0019,
        NewZeal = 0x001A,// New Zealand 
        Barbados = 0x001B,
        Chile = 0x001C,
        France = 0x001D,
        CQCB_GNB = 0x001E,
        CQCC_GNC = 0x001F,
        /// <summary>
        /// Written as 0x20 where the others use four hex digits, it still equals 32, the next value
        /// after 0x001F.
        /// </summary>
        Philippin = 0x20
    }
}
