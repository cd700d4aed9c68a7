/*
 * Numeric codes naming problems found in energy flow data: sign errors, missing or contradictory
 * battery, grid or CT data, low readings that may be inaccurate, and balancing adjustments made to
 * individual flows. Every value is explicit and starts at 1, so 0 has no name and codes stay
 * stable when members are reordered.
 */
using System;

namespace Quanotia.Contracts.Dashboard
{
    public enum EnergyFlowIssue
    {
        /// <summary>
        /// Marked obsolete as too generic; members 21 to 26 express low-value doubt per circuit
        /// instead.
        /// </summary>
        [Obsolete("Too generic")]
        LowValuesMayBeInacurrate = 1,
        BigAdjustment = 2,
        OnGridButNoCt = 3,
        NoBatteriesOffgridPVLoadMismatch = 4,
        IncoherentGridData = 5,
        ConfiguredWithBatteriesFalseButBatteryDataPresent = 6,
        ConfiguredWithBatteriesTrueButNoBatteryData = 7,
        BatteryDataWrongDirection = 8,
        SoCOutOfBounds = 9,
        [Obsolete("Too generic")]
        NegativeLoad = 10,
        NegativePV = 11,
        Negative3rdParty = 12,
        BatteryDataMissing = 13,
        SupportsConnectedPVFalseButPVP = 14,
        LowBatteryPowerMayBeInacurrate = 15,
        UnknownBatteryStatus = 16,
        BatteryPowerButStatusDisconnected = 17,
        BatteryPowerButStatusIdle = 18,
        /// <summary>
        /// Members 19 and 20 split negative load into main and backup circuits, replacing obsolete
        /// NegativeLoad (10).
        /// </summary>
        NegativeMainLoad = 19,
        NegativeBackupLoad = 20,
        LowMainLoadValueMayBeInacurrate = 21,
        LowBackupLoadValueMayBeInacurrate = 22,
        LowPVValueMayBeInacurrate = 23,
        LowThirdPartyWValueMayBeInacurrate = 24,
        LowGridValueMayBeInacurrate = 25,
        LowBatteryValueMayBeInacurrate = 26,
        /// <summary>
        /// Members 27 to 32 name which flow received a balancing adjustment; 33 means the
        /// adjustment fell short.
        /// </summary>
        BalancingAdjustmentToPV = 27,
        BalancingAdjustmentToThirdPartyPV = 28,
        BalancingAdjustmentToACLoad = 29,
        BalancingAdjustmentToBackupLoad = 30,
        BalancingAdjustmentToBatteryPower = 31,
        BalancingAdjustmentToGridPower = 32,
        BalancingAdjustmentInsufficient = 33
    }
}
