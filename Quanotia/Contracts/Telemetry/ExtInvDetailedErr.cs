using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// A 64-bit inverter fault word: named faults in bits 0 to 22 and positional BitNN names for
    /// bits 23 to 63.
    /// </summary>
    [Flags]
    public enum ExtInvDetailedErr : ulong
    {
        /// <summary>
        /// Zero means no inverter fault bit is set.
        /// </summary>
        NoError = 0,
        BattLLCHardOCErr = 1UL << 0,            // Battery LLC hardware overcurrent
        BattBoostHardwareOCErr = 1UL << 1,      // Battery Boost hardware overcurrent
        BattBoostSoftwareOCErr = 1UL << 2,      // Battery Boost software overcurrent
        BattBMSFaultErr = 1UL << 3,             // Battery BMS fault
        BattBMSDischgDisableErr = 1UL << 4,     // Battery BMS discharge not allowed
        BattRmsOCErr = 1UL << 5,                // Battery current RMS overcurrent
        OffgridBmsCurrLimitErr = 1UL << 6,      // Off-grid battery current exceeds BMS current limit
        BusSoftStartFailedErr = 1UL << 7,       // bus soft start failed
        BusVoltTooLowErr = 1UL << 8,            // bus voltage too low
        BusSampVoltTooHighErr = 1UL << 9,       // bus sampling voltage too high，Or hardware and software sampling inconsistency
        InvHardwareOCErr = 1UL << 10,           // inverter hardware overcurrent
        InvSoftwareOCErr = 1UL << 11,           // inverter software overcurrent
        PvBoostHardwareOCErr = 1UL << 12,       // PV Boost hardware overcurrent
        PvBoostSoftwareOCErr = 1UL << 13,       // PV Boost software overcurrent
        GridBackflowErr = 1UL << 14,            // grid backflow
        OffgridBattVoltLowErr = 1UL << 15,      // off-grid battery voltage low shutdown protection
        OffgridUpsVoltHighErr = 1UL << 16,      // off-grid output voltage too high
        OffgridUpsVoltLowErr = 1UL << 17,       // off-grid output voltage too low
        UpsOverLoadErr = 1UL << 18,             // Backup load power overload (Preview)
        OffGridZeroLossErr = 1UL << 19,         // off-grid ZeroLoss error
        PowerFastRetrackErr = 1UL << 20,        // power fast re-track shutdown
        BypassRelaySwErr = 1UL << 21,           // triggering inverter hardware single overcurrent 
        LoadRelaySwErr = 1UL << 22,             // self-test bus soft start failed
        /// <summary>
        /// From here the names only give the bit position, e.g. Bit40 is 1UL &lt;&lt; 40.
        /// </summary>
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
        /// <summary>
        /// With an unsigned base type the top bit yields 9223372036854775808 rather than a negative
        /// value.
        /// </summary>
        Bit63 = 1UL << 63
    }
}
