/*
 * Sixteen-bit switch and state word with names for bits 0 to 12, combined by OR.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FunSwitchState : ushort
    {
        None                            = 0,
        DRMFunction                     = 1 << 0,
        SiteManagerEnable               = 1 << 1,
        /// <summary>
        /// This bit and others named with Or, such as bits 3 and 6, encode a choice between two
        /// states, so a clear bit carries meaning too.
        /// </summary>
        SlaveOrMaster                   = 1 << 2,
        BalancedOrUnbalancedPhase       = 1 << 3,
        GeneratorStartupCondition       = 1 << 4,
        GeneratorStartedCorrect         = 1 << 5,
        BatteriesIndependentOrParallel  = 1 << 6,
        AFCIBoardExistsFlag             = 1 << 7,
        AFCIBoardSelfCheckStatus        = 1 << 8,
        InverterGridConnectedState      = 1 << 9,
        DualBackupEnabled               = 1 << 10,
        FastShutdownSwitchState         = 1 << 11,
        EmergencyStopSwitchStatus       = 1 << 12
    }
}
