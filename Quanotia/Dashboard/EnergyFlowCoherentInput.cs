/*
 * Turns raw power readings for an energy-flow view into multiples of 100 W and records corrections
 * in a shared issue list. The constructor clamps the state of charge, turns load and solar
 * readings into magnitudes, and rounds each reading. It then rebalances each pair so the two
 * rounded parts add up to the rounded sum of the raw parts. The static helpers and the balancing
 * methods all append to the same list, in call order. Derived properties compare the measured grid
 * flow with the flow implied by sources, battery and loads.
 */
using Quanotia.Contracts.Dashboard;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Dashboard
{
    public class EnergyFlowCoherentInput
    {
        /// <summary>
        /// Serves both as the rounding step and as the exclusive upper bound below which a nonzero
        /// reading counts as low.
        /// </summary>
        public const int PowerConsideredIdleW = 100;
        public const int SignificantImbalanceThreshold = 600;

        public EnergyFlowCoherentInput(Watt aCLoadW, Watt backupLoadW,
            Watt? pVW, Watt? thirdPartyW, Watt? gridNegativeIsImportW, Watt? batteryNegativeIsChargingW, bool? configuredWithBatteries, decimal? batterySoC0to1,
            bool ctComms, List<EnergyFlowIssue> issues)
        {
            CtComms = ctComms;
            // A list passed in is appended to directly; null gets a new list.
            Issues = issues ?? new List<EnergyFlowIssue>();

            // Out-of-range state of charge is clamped to 0..1 and flagged; a null value fails both
            // comparisons and stays null.
            if (batterySoC0to1 > 1m)
            {
                Issues.Add(EnergyFlowIssue.SoCOutOfBounds);
                batterySoC0to1 = 1m;
                }
            if (batterySoC0to1 < 0m)
            {
                Issues.Add(EnergyFlowIssue.SoCOutOfBounds);
                batterySoC0to1 = 0m;
            }

            ACLoadW = RoundAbs(aCLoadW, Issues, EnergyFlowIssue.NegativeMainLoad, EnergyFlowIssue.LowMainLoadValueMayBeInacurrate);
            BackupLoadW = RoundAbs(backupLoadW, Issues, EnergyFlowIssue.NegativeBackupLoad, EnergyFlowIssue.LowBackupLoadValueMayBeInacurrate);
            // Must run after the two assignments above, because balancing reads the rounded
            // ACLoadW and BackupLoadW; it gets the unrounded magnitudes so it can round their sum.
            BalanceLoads(aCLoadW.Abs(), backupLoadW.Abs());

            PVW = RoundAbs(pVW, Issues, EnergyFlowIssue.NegativePV, EnergyFlowIssue.LowPVValueMayBeInacurrate);
            ThirdPartyW = RoundAbs(thirdPartyW, Issues, EnergyFlowIssue.Negative3rdParty, EnergyFlowIssue.LowThirdPartyWValueMayBeInacurrate);
            BalancePV(pVW?.Abs(), thirdPartyW?.Abs());

            // Grid and battery keep their sign because it carries direction, so they are only
            // rounded.
            GridNegativeIsImportW = Round(gridNegativeIsImportW, Issues, EnergyFlowIssue.LowGridValueMayBeInacurrate);

            // Batteries count as present when configured or when a battery reading exists.
            HasBatteries = (configuredWithBatteries ?? false) || batteryNegativeIsChargingW != null;
            BatteryNegativeIsChargingW = Round(batteryNegativeIsChargingW, Issues, EnergyFlowIssue.LowBatteryValueMayBeInacurrate);
            BatterySoC0to1 = batterySoC0to1;
        }

        public Watt ACLoadW { get; set; }
        public Watt BackupLoadW { get; set; }
        public Watt TotalLoadW => ACLoadW + BackupLoadW;

        public Watt? PVW { get; set; }
        public Watt? ThirdPartyW { get; set; }
        public Watt TotalSourcePVW => (PVW ?? 0) + (ThirdPartyW ?? 0);

        public Watt? GridNegativeIsImportW { get; set; }
        public bool IsOnGrid => GridNegativeIsImportW != null;
        /// <summary>
        /// Positive means net export, matching the sign of GridNegativeIsImportW, e.g. 3000 PV,
        /// -500 battery and 1500 load give 1000.
        /// </summary>
        public Watt CalculatedGridW => TotalSourcePVW + (BatteryNegativeIsChargingW ?? 0) - TotalLoadW;
        /// <summary>
        /// Zero when there is no grid reading, so a missing meter never shows as an imbalance.
        /// </summary>
        public Watt GridImbalanceW => GridNegativeIsImportW == null ? 0 : GridNegativeIsImportW.Value - CalculatedGridW;

        public bool HasBatteries { get; }
        public Watt? BatteryNegativeIsChargingW { get; set; }
        public bool HasBatteryData => BatteryNegativeIsChargingW != null;
        public decimal? BatterySoC0to1 { get; }
        public bool CtComms { get; }
        public List<EnergyFlowIssue> Issues { get; }

        /// <summary>
        /// Rounding parts separately can disagree with rounding their total, e.g. 149 + 149 rounds
        /// to 100 + 100 = 200 while 298 rounds to 300, a factor of +100 added to the raw larger
        /// part, ties going to AC, giving AC 200. A negative factor comes off the raw smaller part,
        /// e.g. 150 + 150 gives 400 against 300, so AC drops to 100.
        /// </summary>
        private void BalanceLoads(Watt aCLoadW, Watt backupLoadW)
        {
            var reportedTotal = RoundNearestHundred(aCLoadW + backupLoadW);
            var balancingFactor = reportedTotal - TotalLoadW;
            if (balancingFactor < 0)
            {
                if (aCLoadW <= backupLoadW
                    && ACLoadW > 0)
                {
                    // The part of the reduction that would push AC load below zero is kept here
                    // and taken from backup load instead.
                    Watt reallocation = UnitEx.Min<Watt>(0, ACLoadW + balancingFactor);
                    ACLoadW = UnitEx.Max<Watt>(0, ACLoadW + balancingFactor);
                    Issues.Add(EnergyFlowIssue.BalancingAdjustmentToACLoad);
                    if (reallocation < 0)
                    {
                        BackupLoadW = BackupLoadW + reallocation;
                        Issues.Add(EnergyFlowIssue.BalancingAdjustmentToBackupLoad);
                    }
                }
                else
                {
                    Watt reallocation = UnitEx.Min<Watt>(0, BackupLoadW + balancingFactor);
                    BackupLoadW = UnitEx.Max<Watt>(0, BackupLoadW + balancingFactor);
                    Issues.Add(EnergyFlowIssue.BalancingAdjustmentToBackupLoad);
                    if (reallocation < 0)
                    {
                        ACLoadW = ACLoadW + reallocation;
                        Issues.Add(EnergyFlowIssue.BalancingAdjustmentToACLoad);
                    }
                }
            }
            else if (balancingFactor > 0)
            {
                if (aCLoadW >= backupLoadW)
                {
                    ACLoadW += balancingFactor;
                    Issues.Add(EnergyFlowIssue.BalancingAdjustmentToACLoad);
                }
                else
                {
                    BackupLoadW += balancingFactor;
                    Issues.Add(EnergyFlowIssue.BalancingAdjustmentToBackupLoad);
                }
            }
        }

        /// <summary>
        /// Same reconciliation as BalanceLoads for PV and third-party sources, treating a null
        /// reading as 0 W when choosing which one to adjust.
        /// </summary>
        private void BalancePV(Watt? pVW, Watt? thirdPartyW)
        {
            var reportedTotal = RoundNearestHundred((pVW ?? 0) + (thirdPartyW ?? 0));
            var balancingFactor = reportedTotal - TotalSourcePVW;
            if (balancingFactor < 0)
            {
                if ((pVW ?? 0) <= (thirdPartyW ?? 0) && (PVW ?? 0) > 0)
                {
                    Watt reallocation = UnitEx.Min<Watt>(0, PVW.Value + balancingFactor);
                    PVW = UnitEx.Max<Watt>(0, PVW.Value + balancingFactor);
                    Issues.Add(EnergyFlowIssue.BalancingAdjustmentToPV);
                    if (reallocation < 0)
                    {
                        ThirdPartyW = ThirdPartyW + reallocation;
                        Issues.Add(EnergyFlowIssue.BalancingAdjustmentToThirdPartyPV);
                    }
                }
                else
                {
                    Watt reallocation = UnitEx.Min<Watt>(0, ThirdPartyW.Value + balancingFactor);
                    ThirdPartyW = UnitEx.Max<Watt>(0, ThirdPartyW.Value + balancingFactor);
                    Issues.Add(EnergyFlowIssue.BalancingAdjustmentToThirdPartyPV);
                    if (reallocation < 0)
                    {
                        PVW = PVW + reallocation;
                        Issues.Add(EnergyFlowIssue.BalancingAdjustmentToPV);
                    }
                }
            }
            else if (balancingFactor > 0)
            {
                if ((pVW ?? 0) >= (thirdPartyW ?? 0))
                {
                    PVW = PVW + balancingFactor;
                    Issues.Add(EnergyFlowIssue.BalancingAdjustmentToPV);
                }
                else
                {
                    ThirdPartyW = ThirdPartyW + balancingFactor;
                    Issues.Add(EnergyFlowIssue.BalancingAdjustmentToThirdPartyPV);
                }
            }
        }

        /// <summary>
        /// A negative reading is flagged and replaced by its magnitude before rounding, e.g. -250
        /// becomes 300.
        /// </summary>
        private static Watt RoundAbs(Watt watt, List<EnergyFlowIssue> issues, EnergyFlowIssue ifNegative, EnergyFlowIssue ifLowValue)
        {
            if (watt < 0)
            {
                issues.Add(ifNegative);
                watt = watt.AdditiveInverse();
            }
            return Round(watt, issues, ifLowValue);
        }

        private static Watt? RoundAbs(Watt? watt, List<EnergyFlowIssue> issues, EnergyFlowIssue ifNegative, EnergyFlowIssue ifLowValue)
            => watt == null ? (Watt?)null : RoundAbs(watt.Value, issues, ifNegative, ifLowValue);

        private static Watt Round(Watt watt, List<EnergyFlowIssue> issues, EnergyFlowIssue ifLowValue)
        {
            // Flags values that rounding snaps to 0 or 100, e.g. 40 becomes 0 and 60 becomes 100.
            if (IsLowButNonZero(watt))
            {
                issues.Add(ifLowValue);
            }
            return RoundNearestHundred(watt);
        }

        private static Watt? Round(Watt? watt, List<EnergyFlowIssue> issues, EnergyFlowIssue ifLowValue)
            => watt == null ? (Watt?)null : Round(watt.Value, issues, ifLowValue);

        /// <summary>
        /// Divides by 100, rounds half away from zero and multiplies back, so 150 becomes 200 and
        /// -150 becomes -200.
        /// </summary>
        private static Watt RoundNearestHundred(Watt value)
            => (Watt)(decimal.Round((value.Value / PowerConsideredIdleW), 0, MidpointRounding.AwayFromZero) * PowerConsideredIdleW);

        /// <summary>
        /// True only for a non-null magnitude strictly between 0 and 100 W; an exact zero is not
        /// flagged.
        /// </summary>
        internal static bool IsLowButNonZero(Watt? power) => power.HasValue && power.Value.Abs() > 0 && power.Value.Abs() < PowerConsideredIdleW;
    }
}
