/*
 * Reconciles one snapshot of live power readings into an EnergyFlow for the dashboard and returns
 * it together with the raw input it was given. On grid, BalanceGrid nudges PV, grid, battery,
 * third-party PV and load figures in 100 W steps while GridImbalanceW is nonzero, then pushes any
 * remainder onto grid power. Off grid, the battery figure is derived as load minus PV. Corrections
 * and suspicious readings append EnergyFlowIssue values to input.Issues, which changes the
 * caller's input object, and repeats are removed when the result is built.
 */
using Quanotia.Contracts.Dashboard;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Dashboard
{
    internal static class EnergyFlowSculptor
    {
        /// <summary>
        /// The raw argument may be null; every access to it uses null-conditional operators, and
        /// the raw comparisons are skipped when it is null.
        /// </summary>
        public static (EnergyFlowInput energyFlowInput, EnergyFlow energyFlow) Build(EnergyFlowInput raw, EnergyFlowCoherentInput input)
        {            
            if (input.IsOnGrid)
            {
                if (!input.CtComms)
                {
                    input.Issues.Add(EnergyFlowIssue.OnGridButNoCt);
                }

                // Compares the grid figure derived from the other readings with the measured one,
                // before balancing changes anything.
                if (raw?.GridNegativeIsImportW != null && IsBigAdjustment(input.CalculatedGridW, raw.GridNegativeIsImportW.Value))
                {
                    input.Issues.Add(EnergyFlowIssue.BigAdjustment);
                }

                BalanceGrid(input);

                // Grid power is reported as null only when the raw grid status is Disconnected; a
                // null raw input leaves it in place.
                return (raw, new EnergyFlow(
                    input.ACLoadW,
                    input.BackupLoadW,
                    input.PVW, input.ThirdPartyW,
                    input.HasBatteries,
                    raw?.GridStatus.GetValueOrDefault() == Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums.GridStatusValue.Disconnected ? null : input.GridNegativeIsImportW,
                    input.BatteryNegativeIsChargingW,
                    input.BatterySoC0to1,
                    input.Issues.Distinct().ToArray()));
            }
            else
            {                
                if (!input.HasBatteryData) // they just have a solar inverter, off grid... so charging batteries aren't even checked (some inverters don't have that range)
                {
                    // Without batteries, PV should roughly equal load. A gap above 100 W in either
                    // direction is flagged but not corrected.
                    if (((input.TotalSourcePVW - input.TotalLoadW).Abs()) > 100)
                    {
                        input.Issues.Add(EnergyFlowIssue.NoBatteriesOffgridPVLoadMismatch);
                    }

                    return (raw, new EnergyFlow(
                       input.ACLoadW,
                       input.BackupLoadW,
                       input.PVW, input.ThirdPartyW,
                       input.HasBatteries,
                       null,
                       null,
                       input.BatterySoC0to1,
                       input.Issues.Distinct().ToArray()));
                }
                else
                {                   
                    // With batteries off grid, the battery is taken to cover the whole difference.
                    // For example, a 1500 W load with 1000 W of PV gives 500 W; a negative result
                    // would mean PV exceeds load.
                    var net = input.TotalLoadW - input.TotalSourcePVW;
                    if (net != (input.BatteryNegativeIsChargingW ?? Watt.Zero))
                    {
                        input.Issues.Add(EnergyFlowIssue.BalancingAdjustmentToBatteryPower);
                    }

                    if (raw?.BatteryNegativeIsChargingW != null && IsBigAdjustment(net, raw.BatteryNegativeIsChargingW.Value))
                    {
                        input.Issues.Add(EnergyFlowIssue.BigAdjustment);
                    }

                    return (raw, new EnergyFlow(
                        input.ACLoadW,
                        input.BackupLoadW,
                        input.PVW, input.ThirdPartyW,
                        true,
                        null,
                        net,
                        input.BatterySoC0to1,
                        input.Issues.Distinct().ToArray()));
                }
            }
        }

        private static void BalanceGrid(EnergyFlowCoherentInput input)
        {
            if (input.GridImbalanceW == 0)
            {
                return;
            }

            // we are trying to change grid # to 0. A +100W/-100W grid imbalance will try 100W/0W or 0W/200W
            var imbalanceDirection = input.GridImbalanceW < 0 ? -100 : 100;
            // The loop condition is checked before the increment, so at most four passes run;
            // loads are touched only in passes two to four.
            var tryCount = 0;
            while (input.GridImbalanceW != 0 && !(tryCount > 3))
            {
                tryCount++;

                // PV
                if (input.GridImbalanceW != 0 && (input.PVW ?? Watt.Zero) > ((imbalanceDirection < 0 ? 100 : 0)))
                {
                    input.PVW = input.PVW + imbalanceDirection;
                    input.Issues.Add(EnergyFlowIssue.BalancingAdjustmentToPV);
                }

                // GridNegativeIsImportW
                if (input.GridImbalanceW != 0 && (input.GridNegativeIsImportW ?? Watt.Zero) != 0 && input.GridNegativeIsImportW != imbalanceDirection)
                {
                    input.GridNegativeIsImportW = input.GridNegativeIsImportW - imbalanceDirection;
                    input.Issues.Add(EnergyFlowIssue.BalancingAdjustmentToGridPower);
                }

                // Battery
                if (input.GridImbalanceW != 0 && (input.BatteryNegativeIsChargingW ?? Watt.Zero) != 0 && input.BatteryNegativeIsChargingW != -imbalanceDirection)
                {
                    input.BatteryNegativeIsChargingW = input.BatteryNegativeIsChargingW + imbalanceDirection;
                    input.Issues.Add(EnergyFlowIssue.BalancingAdjustmentToBatteryPower);
                }

                // Solar optimizers should match so this is the same as above, but this is specific counting.
                if (input.GridImbalanceW != 0 && (input.ThirdPartyW ?? Watt.Zero) > ((imbalanceDirection < 0 ? 100 : 0)))
                {
                    input.ThirdPartyW = input.ThirdPartyW + imbalanceDirection;
                    input.Issues.Add(EnergyFlowIssue.BalancingAdjustmentToThirdPartyPV);
                }

                // loads are only adjusted from the second try on
                if (tryCount != 1)
                {
                    // and as the 2nd last thing, try split fix
                    if (input.GridImbalanceW != 0 && input.ACLoadW > (imbalanceDirection < 0 ? 0 : 100))
                    {
                        // Load moves opposite to the sources. When stepping up, the load must
                        // exceed 100 W, so the 100 W decrease cannot take it below zero.
                        input.ACLoadW = input.ACLoadW - imbalanceDirection; // TotalUsage is PV minus load so if its -100 and -X (take off that imbalance)...
                        input.Issues.Add(EnergyFlowIssue.BalancingAdjustmentToACLoad);
                    }

                    if (input.GridImbalanceW != 0 && input.BackupLoadW > (imbalanceDirection < 0 ? 0 : 100))
                    {
                        input.BackupLoadW = input.BackupLoadW - imbalanceDirection; // TotalUsage is PV minus load so if its -100 and -X (take off that imbalance)...
                        input.Issues.Add(EnergyFlowIssue.BalancingAdjustmentToBackupLoad);
                    }
                }
            }

            // fix only goes so far (after that you don't have enough CT data)
            if (input.GridImbalanceW != 0)
            {
                // Any gap still left after the stepwise passes is placed on grid power in one
                // adjustment, and the result is marked insufficient.
                input.GridNegativeIsImportW = input.GridNegativeIsImportW - input.GridImbalanceW;
                input.Issues.Add(EnergyFlowIssue.BalancingAdjustmentInsufficient);
            }
        }

        /// <summary>
        /// The sign of the difference is ignored; only its size against
        /// SignificantImbalanceThreshold matters.
        /// </summary>
        internal static bool IsBigAdjustment(Watt power, Watt power2) => Math.Abs((power - power2).AsDouble()) > EnergyFlowCoherentInput.SignificantImbalanceThreshold;
    }
}
