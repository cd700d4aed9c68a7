using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// A 64-bit fault word with named grid faults in bits 0 to 23. Bits 24 to 63 are named BitNN so
    /// every bit of the raw word has a name when formatted.
    /// </summary>
    [Flags]
    public enum ExtGridDetailedErr : ulong
    {
        /// <summary>
        /// Zero means no grid fault bit is set; any nonzero word holds at least one fault.
        /// </summary>
        NoError = 0,
        GridZeroLossErr = 1UL << 0,        // Zero loss fault
        /// <summary>
        /// The ST1, ST2 and ST3 members are separate bits, so more than one stage can be reported
        /// in the same word.
        /// </summary>
        GridVoltLowErrSt1 = 1UL << 1,      // grid Undervoltage ST1.
        GridVoltLowErrSt2 = 1UL << 2,      // grid Undervoltage ST2.
        GridVoltLowErrSt3 = 1UL << 3,      // grid Undervoltage ST3.
        GridVoltHighErrSt1 = 1UL << 4,     // grid Voltage too high ST1.
        GridVoltHighErrSt2 = 1UL << 5,     // grid Voltage too high  ST2.
        GridVoltHighErrSt3 = 1UL << 6,     // grid Voltage too high ST3.
        Grid10minAvgVoltErr = 1UL << 7,    // grid 10-minute average voltage exceeds the limit.
        GridFreqLowErrSt1 = 1UL << 8,      // grid Underfrequency ST1
        GridFreqLowErrSt2 = 1UL << 9,      // grid Underfrequency ST2
        GridIslandFreqLowErr = 1UL << 10,  // piv too low island frequency ST3.
        GridFreqHighErrSt1 = 1UL << 11,    // grid Overfrequency ST1
        GridFreqHighErrSt2 = 1UL << 12,    // grid Overfrequency ST2
        GridIslandFreqHighErr = 1UL << 13, // piv too high island frequency ST3.
        GridFreqShiftChkErr = 1UL << 14,   // grid frequency shift fault
        GridWaveCheckErr = 1UL << 15,      // grid harmonic/phase fault error flag bit.
        GridLineVoltErrFlag = 1UL << 16,   // Grid line voltage unbalance fault error flag bit.
        GridLvrtErr = 1UL << 17,           // low voltage ride through fault
        GridHvrtErr = 1UL << 18,           // high voltage ride through fault
        GridVoltSampOverErr = 1UL << 19,   // Grid voltage sample, over Vac_hw_max error flag
        GridConnVoltHighErr = 1UL << 20,   // connect operation voltage Max
        GridConnVoltLowErr = 1UL << 21,    // connect operation voltage Min
        GridConnFreqHighErr = 1UL << 22,   // connect operation frequency Max
        GridConnFreqLowErr = 1UL << 23,    // connect operation frequency Min
        /// <summary>
        /// The BitNN members carry no meaning of their own; their names follow the bit position,
        /// e.g. Bit32 is 1UL &lt;&lt; 32.
        /// </summary>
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
        /// 1UL &lt;&lt; 63 is the top bit of ulong and stays positive because the enum is unsigned.
        /// </summary>
        Bit63 = 1UL << 63,
    }
}
