/*
 * Turns cumulative energy readings into an Energies record and, when the inputs allow it, splits
 * household usage into solar, grid and battery contributions. GetEnergies is the entry point.
 * Without load-contributor support the three contributions stay null; otherwise BalancingMethod
 * picks one of three balancers, and an unknown value falls back to the naive one. The fixed-grid
 * and fixed-consumption balancers start from the same estimate. They measure the gap between usage
 * and the summed contributions with GetImbalanceValue and change the settable properties of one
 * Energies instance until the gap is within AcceptableImbalance or the adjustment steps run out.
 */
using System;
using System.Linq;
using Quanotia.Units;

namespace Quanotia.Dashboard.Cumulative
{
    /// <summary>
    /// Holds the measured totals together with the balanced contributions. UsageWh and the three
    /// contributions have setters because the balancers change them in place after construction,
    /// while the other readings stay as measured.
    /// </summary>
    public class Energies
    {
        public Energies(WattHour usageWh, WattHour soldWh, WattHour boughtWh, WattHour? generationWh, WattHour? batteryChargedWh, WattHour? batteryDischargedWh, 
            WattHour? solarContributionToLoadsWh, 
            WattHour? gridContributionToLoadsWh, 
            WattHour? batteryContributionToLoadsWh, 
            EnergyBalancingInputs raw)
        {
            Raw = raw;
            UsageWh = usageWh;
            SoldWh = soldWh;
            BoughtWh = boughtWh;
            GenerationWh = generationWh;
            BatteryChargedWh = batteryChargedWh;
            BatteryDischargedWh = batteryDischargedWh;
            SolarContributionToLoadsWh = solarContributionToLoadsWh;
            GridContributionToLoadsWh = gridContributionToLoadsWh;
            BatteryContributionToLoadsWh = batteryContributionToLoadsWh;
        }

        /// <summary>
        /// Keeps the unmodified inputs, so callers can compare balanced figures with the originals.
        /// </summary>
        public EnergyBalancingInputs Raw { get; }
        public WattHour UsageWh { get; set; }
        public WattHour SoldWh { get; }
        public WattHour BoughtWh { get; }
        /// <summary>
        /// Positive when more was sold than bought; for example, 2 kWh sold and 5 kWh bought gives
        /// -3 kWh.
        /// </summary>
        public WattHour GridNetNegativeIsBuyingWh => SoldWh - BoughtWh;
        public WattHour? GenerationWh { get; }
        public WattHour? BatteryChargedWh { get; }
        public WattHour? BatteryDischargedWh { get; }

        // balanced values:
        public WattHour? SolarContributionToLoadsWh { get; set; }
        public WattHour? GridContributionToLoadsWh { get; set; }
        public WattHour? BatteryContributionToLoadsWh { get; set; }
    }

    public static class EnergyBalancer
    {
        /// <summary>
        /// Share of the battery contribution removed in the first, gentle step when contributions
        /// exceed usage: at most 10% of it, and never more than the imbalance itself.
        /// </summary>
        private const double BatteryReductionPercentage = 0.10;

        /// <summary>
        /// Every path passes the same measured totals through to Energies; only the contribution
        /// values differ between the paths.
        /// </summary>
        public static Energies GetEnergies(EnergyBalancingInputs inputs)
        {
            if (inputs.SupportsLoadContributors)
            {
                return ApplyBalancerMethod(inputs);
            }
            else
            {
                return new Energies(
                    inputs.UsageWh,
                    inputs.SoldWh,
                    inputs.BoughtWh,
                    inputs.GenerationWh,
                    inputs.BatteryChargedWh,
                    inputs.BatteryDischargedWh,
                    null, null, null, inputs);
            }
        }

        private static Energies ApplyBalancerMethod(EnergyBalancingInputs inputs)
        {
            return inputs.BalancingMethod switch
            {
                BalancingMethods.NaiveMethod => BalanceEnergyNaiveMethod(inputs),
                BalancingMethods.FixedGrid => BalanceEnergyFixedGrid(inputs),
                BalancingMethods.FixedConsumption => BalanceEnergyFixedConsumption(inputs),
                _ => BalanceEnergyNaiveMethod(inputs),
            };
        }

        /// <summary>
        /// Takes the readings at face value and does not check the result against usage. Solar is
        /// generation minus sold minus battery charging, with missing charging counted as zero, so
        /// it can come out negative. If GenerationWh is null, the lifted subtraction makes the
        /// solar value null.
        /// </summary>
        private static Energies BalanceEnergyNaiveMethod(EnergyBalancingInputs inputs)
        {
            var result = new
            {
                SolarWh = inputs.GenerationWh - inputs.SoldWh - (inputs.BatteryChargedWh ?? Watt.Zero * PerTime.OneHour),
                GridWh = inputs.BoughtWh,
                BatteryWh = inputs.BatteryDischargedWh,
            };

            return new Energies(
                inputs.UsageWh,
                inputs.SoldWh,
                inputs.BoughtWh,
                inputs.GenerationWh,
                inputs.BatteryChargedWh,
                inputs.BatteryDischargedWh,
                result?.SolarWh, result?.GridWh, result?.BatteryWh,
                inputs);
        }

        /// <summary>
        /// Treats bought energy as exact and corrects usage or the other sources instead. Worked
        /// example: usage 1000, solar 800, grid 300 and battery 200 give an imbalance of -300. The
        /// battery first loses min(20, 300) = 20, leaving -280; then solar loses min(800, 280) =
        /// 280, leaving 0, and the method returns.
        /// </summary>
        private static Energies BalanceEnergyFixedGrid(EnergyBalancingInputs inputs)
        {
            Energies energies = new(
                inputs.UsageWh,
                inputs.SoldWh,
                inputs.BoughtWh,
                inputs.GenerationWh,
                inputs.BatteryChargedWh,
                inputs.BatteryDischargedWh,
                GetSolarContribution(inputs), inputs.BoughtWh, inputs.BatteryDischargedWh, inputs);

            // Positive means usage exceeds the summed contributions; negative means the
            // contributions exceed usage.
            var imbalance = GetImbalanceValue(energies);
            if (imbalance.Abs() > inputs.AcceptableImbalance)
            {
                // now everything else is...? all passive adjustment.
                if (imbalance > Watt.Zero * PerTime.OneHour)
                {
                    // Grid and sources are kept, and usage is lowered to match them; the next line
                    // clamps it so it cannot go below zero.
                    energies.UsageWh -= imbalance;
                    energies.UsageWh = (WattHour)Math.Max(energies.UsageWh.AsDouble(), 0);
                }
                else
                {
                    // remove more from battery
                    if (energies.BatteryContributionToLoadsWh > (Watt.Zero * PerTime.OneHour))
                    {
                        // A null contribution fails the greater-than-zero check above through
                        // lifted comparison, so the null-forgiving Value is reached only when a
                        // value exists.
                        energies.BatteryContributionToLoadsWh -= (WattHour)Math.Min(energies.BatteryContributionToLoadsWh!.Value.AsDouble() * BatteryReductionPercentage, Math.Abs(imbalance.AsDouble()));
                        imbalance = GetImbalanceValue(energies);
                        if (imbalance.Abs() <= inputs.AcceptableImbalance)
                        {
                            return energies;
                        }
                    }

                    // remove remaining from solar
                    if (energies.SolarContributionToLoadsWh > (Watt.Zero * PerTime.OneHour))
                    {
                        // Solar can be removed entirely here, but it cannot go negative, because
                        // the step is capped at the current solar value.
                        energies.SolarContributionToLoadsWh -= (WattHour)Math.Min(energies.SolarContributionToLoadsWh!.Value.AsDouble(), Math.Abs(imbalance.AsDouble()));

                        imbalance = GetImbalanceValue(energies);
                        if (imbalance.Abs() <= inputs.AcceptableImbalance)
                        {
                            return energies;
                        }
                    }

                    // remove remaining from battery
                    if (energies.BatteryContributionToLoadsWh > (Watt.Zero * PerTime.OneHour))
                    {
                        // Second battery pass: this time the whole remaining battery value can be
                        // used, not just the 10% share.
                        energies.BatteryContributionToLoadsWh -= (WattHour)Math.Min(energies.BatteryContributionToLoadsWh!.Value.AsDouble(), Math.Abs(imbalance.AsDouble()));

                        imbalance = GetImbalanceValue(energies);
                        if (imbalance.Abs() <= inputs.AcceptableImbalance)
                        {
                            return energies;
                        }
                    }

                    // Reached when the sources could not absorb the excess. Usage is raised by the
                    // remaining gap so the figures add up.
                    energies.UsageWh += imbalance.Abs();
                }
            }

            return energies;
        }

        /// <summary>
        /// Same cascade as the fixed-grid balancer, but usage is held fixed and grid absorbs the
        /// remainder. A positive gap is added to grid, and a negative gap left over after the
        /// battery and solar steps is subtracted from grid.
        /// </summary>
        private static Energies BalanceEnergyFixedConsumption(EnergyBalancingInputs inputs)
        {
            Energies energies = new(
                inputs.UsageWh,
                inputs.SoldWh,
                inputs.BoughtWh,
                inputs.GenerationWh,
                inputs.BatteryChargedWh,
                inputs.BatteryDischargedWh,
                GetSolarContribution(inputs), inputs.BoughtWh, inputs.BatteryDischargedWh, inputs);

            var imbalance = GetImbalanceValue(energies);
            if (imbalance.Abs() > inputs.AcceptableImbalance)
            {
                // now everything else is...? all passive adjustment.
                if (imbalance > Watt.Zero * PerTime.OneHour)
                {
                    // Grid starts from BoughtWh, which is never null, so this addition always
                    // changes the value.
                    energies.GridContributionToLoadsWh += imbalance;
                }
                else
                {
                    // remove more from battery
                    if (energies.BatteryContributionToLoadsWh > (Watt.Zero * PerTime.OneHour))
                    {
                        energies.BatteryContributionToLoadsWh -= (WattHour)Math.Min(energies.BatteryContributionToLoadsWh!.Value.AsDouble() * BatteryReductionPercentage, Math.Abs(imbalance.AsDouble()));
                        imbalance = GetImbalanceValue(energies);
                        if (imbalance.Abs() <= inputs.AcceptableImbalance)
                        {
                            return energies;
                        }
                    }

                    // remove remaining from solar
                    if (energies.SolarContributionToLoadsWh > (Watt.Zero * PerTime.OneHour))
                    {
                        energies.SolarContributionToLoadsWh -= (WattHour)Math.Min(energies.SolarContributionToLoadsWh!.Value.AsDouble(), Math.Abs(imbalance.AsDouble()));

                        imbalance = GetImbalanceValue(energies);
                        if (imbalance.Abs() <= inputs.AcceptableImbalance)
                        {
                            return energies;
                        }
                    }

                    // remove remaining from battery
                    if (energies.BatteryContributionToLoadsWh > (Watt.Zero * PerTime.OneHour))
                    {
                        energies.BatteryContributionToLoadsWh -= (WattHour)Math.Min(energies.BatteryContributionToLoadsWh!.Value.AsDouble(), Math.Abs(imbalance.AsDouble()));

                        imbalance = GetImbalanceValue(energies);
                        if (imbalance.Abs() <= inputs.AcceptableImbalance)
                        {
                            return energies;
                        }
                    }

                    // Unlike the source steps, this subtraction has no clamp, so the grid
                    // contribution can go negative.
                    energies.GridContributionToLoadsWh -= imbalance.Abs();
                }
            }

            return energies;
        }

        /// <summary>
        /// Null contributions count as zero. For example, usage 1000 with solar 600, grid 300 and
        /// no battery gives +100.
        /// </summary>
        private static WattHour GetImbalanceValue(Energies energies)
        {
            var contributions = (energies.SolarContributionToLoadsWh ?? Watt.Zero * PerTime.OneHour) +
                (energies.BatteryContributionToLoadsWh ?? Watt.Zero * PerTime.OneHour) +
                (energies.GridContributionToLoadsWh ?? Watt.Zero * PerTime.OneHour);
            var imbalance = energies.UsageWh - contributions;
            return imbalance;
        }

        /// <summary>
        /// Estimates how much generation went straight to loads: generation capped at
        /// MaximumPossiblePVOutput, minus energy sold, minus battery charging. For example,
        /// generation 5000, cap 4000, sold 1000 and charged 500 gives 2500.
        /// </summary>
        private static WattHour? GetSolarContribution(EnergyBalancingInputs inputs)
        {
            if (inputs.GenerationWh == null)
            {
                return null;
            } else
            {
                WattHour? solarContribution;
                solarContribution = (WattHour)Math.Min(inputs.GenerationWh!.Value.AsDouble(), inputs.MaximumPossiblePVOutput.AsDouble());
                solarContribution = solarContribution - inputs.SoldWh;
                solarContribution = solarContribution - (inputs.BatteryChargedWh ?? Watt.Zero * PerTime.OneHour);
                // Clamped at zero, so sales and charging larger than the capped generation give no
                // solar contribution rather than a negative one.
                return (WattHour)Math.Max(solarContribution.Value.AsDouble(), 0);
            }
        }
    }
}
