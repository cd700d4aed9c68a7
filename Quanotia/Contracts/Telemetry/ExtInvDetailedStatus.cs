using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// A 64-bit status word of active inverter functions, not faults; named flags use bits 0 to 20
    /// and BitNN names cover bits 21 to 63.
    /// </summary>
    [Flags]
    public enum ExtInvDetailedStatus : ulong
    {
        /// <summary>
        /// Zero means no status flag is active.
        /// </summary>
        NoStatus = 0,
        SafetyOverFreqCurveFlag = 1UL << 0, // Frequency action curve-frequency exceeds the limit*
        SafetyUnderFreqCurveFlag = 1UL << 1, // Frequency action curve-frequency below the limit*
        SafetyFreqRecoverCurveFlag = 1UL << 2, // Frequency action curve-recover*
        SafetyPUCurveOVFlag = 1UL << 3, // Volt-watts action curve-voltage exceeds the limit*
        SafetyPUCurveUVFlag = 1UL << 4, // Volt-watts action curve-voltage below the limit*
        SafetyQUCurveFlag = 1UL << 5, // Volt-Var action curve-voltage exceeds the voltage hysteresis range*
        SafetyPFCurveFlag = 1UL << 6, // PF action curve*
        FixedPFSettingFlag = 1UL << 7, // fixed PF setting
        FixedQSettingFlag = 1UL << 8, // fixed reactive power setting
        InvOverTempFlag = 1UL << 9, // Over temperature power cut
        DREDSellPowerLimitFlag = 1UL << 10, // DRED export power reference *
        DREDBuyPowerLimitFlag = 1UL << 11, // DRED import power reference *
        ActivePowerSettingFlag = 1UL << 12, // limited active power setting
        GeDratePowerFlag = 1UL << 13, // Rated ramp rate power setting
        AutoTestEnableFlag = 1UL << 14, // an auto test in progress
        GridVoltSt1DerateFlag = 1UL << 15, // grid voltage too high derated to st1 protection
        ForceOffGridFlag = 1UL << 16, // turn off grid power directly according to the force stop mode
        ForceStopModeFlag = 1UL << 17, // The stop mode of off-grid power sharing
        OffGridMpptChgUpsOffFLag = 1UL << 18, // MPPT output power<UPSPar200 to charge the battery, power down the load
        SafetyQUCurveOVFlag = 1UL << 19, // Volt-Var action curve-reactive power exceeds the limit
        SafetyQUCurveUVFlag = 1UL << 20, // Volt-Var action curve-reactive power below the limit
        /// <summary>
        /// BitNN members are positional names only, e.g. Bit21 is 1UL &lt;&lt; 21.
        /// </summary>
        Bit21 = 1UL << 21,
        Bit22 = 1UL << 22,
        Bit23 = 1UL << 23,
        Bit24 = 1UL << 24,
        Bit25 = 1UL << 25,
        Bit26 = 1UL << 26,
        Bit27 = 1UL << 27,
        Bit28 = 1UL << 28,
        Bit29 = 1UL << 29,
        Bit30 = 1UL << 30,
        Bit31 = 1UL << 31,
        Bit32 = 1UL << 32,
        Bit33 = 1UL << 33,
        Bit34 = 1UL << 34,
        Bit35 = 1UL << 35,
        Bit36 = 1UL << 36,
        Bit37 = 1UL << 37,
        Bit38 = 1UL << 38,
        Bit39 = 1UL << 39,
        Bit40 = 1UL << 40,
        Bit41 = 1UL << 41,
        Bit42 = 1UL << 42,
        Bit43 = 1UL << 43,
        Bit44 = 1UL << 44,
        Bit45 = 1UL << 45,
        Bit46 = 1UL << 46,
        Bit47 = 1UL << 47,
        Bit48 = 1UL << 48,
        Bit49 = 1UL << 49,
        Bit50 = 1UL << 50,
        Bit51 = 1UL << 51,
        Bit52 = 1UL << 52,
        Bit53 = 1UL << 53,
        Bit54 = 1UL << 54,
        Bit55 = 1UL << 55,
        Bit56 = 1UL << 56,
        Bit57 = 1UL << 57,
        Bit58 = 1UL << 58,
        Bit59 = 1UL << 59,
        Bit60 = 1UL << 60,
        Bit61 = 1UL << 61,
        Bit62 = 1UL << 62,
        Bit63 = 1UL << 63
    }
}
