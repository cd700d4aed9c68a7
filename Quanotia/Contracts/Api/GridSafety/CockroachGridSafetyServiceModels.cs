/*
 * Enums for grid safety profile compatibility, profile status, compliance check results, and
 * AS/NZS 4777 standards with their regional profiles.
 */
namespace Quanotia.Contracts.Api.GridSafety
{
    public enum GridSafeyProfileCompatiblity
    {
        Compatible = 0,
        RossVersionIncompatible = 1,
        FirmwareVersionIncompatible = 2
    }

    public enum GridSafetyProfileStatusEnum
    {
        Active = 0,
        Deprecated = 1,
    }

    public enum GridSafetyComplianceResultType
    {
        NoBandData = 0,
        Error = 1,
        Mismatch = 2,
        Ok = 3,
    }

    /// <summary>
    /// Each standard occupies its own bit and zero means none supported, so values can be combined
    /// with bitwise OR. For example, 0x02 | 0x04 = 0x06 marks both the 2015 and 2020 standards.
    /// </summary>
    public enum AS4777ProfileStandardBitFieldEnum : uint
    {
        [System.ComponentModel.Description("NotSupported")]
        NotSupported = 0x00,
        [System.ComponentModel.Description("AS/NZS 4777.2:2015")]
        AS477722015 = 0x02,
        [System.ComponentModel.Description("AS/NZS 4777.2:2020")]
        AS477722020 = 0x04,
        [System.ComponentModel.Description("AS/NZS 4777.2:2020 Amd 2:2024")]
        AS477722020Amd2024 = 0x08,
    }

    public enum AS477722020GridProfileEnum
    {
        Unknown = 0,
        AS477722020AustraliaA = 1,
        AS477722020AustraliaB = 2,
        AS477722020AustraliaC = 3,
        AS477722020NewZealand = 4,
    }

    /// <summary>
    /// Uses the same numbering as the 2020 enum above: 0 is Unknown and regions run 1 to 4.
    /// </summary>
    public enum AS477722020AMD2024GridProfileEnum
    {
        Unknown = 0,
        AS477722020AMD2024AustraliaA = 1,
        AS477722020AMD2024AustraliaB = 2,
        AS477722020AMD2024AustraliaC = 3,
        AS477722020AMD2024NewZealand = 4,
    }
}
