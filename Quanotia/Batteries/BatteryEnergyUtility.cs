/*
 * Estimates battery energy and charge, discharge and export limits for a hybrid inverter site from
 * a site snapshot and an inverter configuration. The constructor looks up a hardware specification
 * from the snapshot's model name and firmware version. Energy figures come from the active
 * battery's rated watt-hours, or capacity times voltage, scaled by state of charge and minimum
 * state-of-charge fractions. Current limits take the smallest of the specification maximum, the
 * store's per-unit limit times unit count, and configured values; watt limits build on those
 * current limits, and the export budget builds on the discharge watts.
 */
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Batteries
{
    public class BatteryEnergyUtility
    {
        private readonly IRbSmartHybridSnapshot system;
        private readonly GenericInverterConfiguration configuration;
        private readonly HardwareFirmwareSpecification specification;

        public BatteryEnergyUtility(
            SystemStatus status,
            GenericInverterConfiguration? configuration)
            : this(Gen2SiteSnapshot.FromStatus(status), configuration)
        {
        }

        public BatteryEnergyUtility(
            IRbSmartHybridSnapshot status,
            GenericInverterConfiguration? configuration)
        {
            this.system = status;
            // A missing configuration becomes one with every optional value null, so each later
            // HasValue check fails and limits fall back to the specification and snapshot alone.
            this.configuration = configuration ?? new(null, null, null, null, null, null, false);
            // The specification stays null without a snapshot; the methods that read it return
            // earlier in that case, through an empty model name or a null energy store.
            this.specification = system == null ? null : SpecificationFactory.Get(ModelInfo.ForBatteryEnergyUtilityOnly(system?.ModelName, system?.FirmwareVersion));
        }


        public WattHour EstimateTotalBatteryEnergyUsingNominalVoltageWh()
        {
            // Always assumes 48 V, for example 100 Ah × 48 V = 4800 Wh.
            return CalculateTotalEnergyInAFullBatteryWh(GetBatteryCapacityAh(), 48 * Volt.Unit);
        }

        public WattHour EstimateTotalBatteryEnergyWh()
        {
            var activeBattery = GetActiveBattery();
            // A rated watt-hour figure on the battery takes precedence over capacity times
            // voltage.
            if (activeBattery?.RatedCapacityWh.HasValue ?? false)
            {
                return activeBattery.RatedCapacityWh.Value;
            }
            // A missing or zero battery voltage falls back to 48 V; with no battery the capacity
            // is 0, so the result is zero.
            return CalculateTotalEnergyInAFullBatteryWh(GetBatteryCapacityAh(),
                            ((activeBattery?.VoltageV ?? default) == default) ? (48 * Volt.Unit) : activeBattery.VoltageV);
        }
        public WattHour EstimateBatteryEnergyIncludingReserveWh() => EstimateTotalBatteryEnergyWh() * GetSoC0to1();

        /// <summary>
        /// For off-grid this reads the off-grid minimum directly, while the on-grid path goes
        /// through GetMinSoc0to1, which itself picks by grid state.
        /// </summary>
        public WattHour EstimateAccessibleEnergyInFullBatteryWh(bool forOffgrid) => EstimateTotalBatteryEnergyWh() * (1 - (forOffgrid ? GetMinSocOffGrid0to1() : GetMinSoc0to1()));

        public WattHour EstimateCurrentlyAccessibleEnergyInBatteryWh(bool forOffgrid)
        {
            var min = forOffgrid ? GetMinSocOffGrid0to1() : GetMinSoc0to1();
            // Clamped at zero so a charge below the minimum gives no energy rather than a negative
            // amount, e.g. SoC 0.15 with minimum 0.2 gives 0 Wh.
            var potential = EstimateTotalBatteryEnergyWh() * Math.Max(0, GetSoC0to1() - min);

            return potential;
        }

        public Watt GetSiteExportLimitW()
        {
            if (string.IsNullOrEmpty(this.system?.ModelName))
            {
                return 0 * Watt.Unit;
            }

            var limits = new List<Watt>
            {
                this.specification.MaximumExportPowerInWatts * Watt.Unit
            };

            if (this.configuration.FunctionalSiteExportLimit.HasValue)
            {
                // The absolute value is used, so the sign of the configured limit does not matter.
                limits.Add(Math.Abs(this.configuration.FunctionalSiteExportLimit.Value.Value) * Watt.Unit);
            }

            return limits.Min();
        }
        /// <summary>
        /// The budget is the discharge power limit or the export headroom left after solar,
        /// whichever is smaller, floored at zero. Example: discharge 5000 W, export limit 4000 W,
        /// solar 3000 W gives 1000 W; with solar at 5000 W the headroom is −1000 W and the result
        /// is 0.
        /// </summary>
        public Watt GetMaxExportBudgetW() =>
            new[] {
                Watt.Zero,
                new[] {
                        GetBatteryMaxDischargeW(),
                        GetSiteExportLimitW() - (this.system?.SolarArray?.PowerW ?? 0)
                }.Min()
            }.Max();

        public WattHour EstimateMiminumBatteryEnergyWh() => EstimateTotalBatteryEnergyWh() * GetMinSoc0to1();
        public decimal GetSoC0to1() => GetSoC0to1(null);
        public decimal GetSoC0to1(decimal? batteryFullThreshold)
        {
            var activeBattery = GetActiveBattery();
            if (activeBattery == null)
            {
                return 0;
            }
            return GetSoC0to1(batteryFullThreshold, activeBattery.Status);
        }
        public decimal GetSoC0to1(decimal? batteryFullThreshold, SystemStatusEnums.BatteryStatusValue? status)
        {
            var activeBattery = GetActiveBattery();
            if (activeBattery == null)
            {
                return 0;
            }
            return activeBattery.SoC0to1;
        }

        public Capacity GetBatteryCapacityAh()
        {
            var activeBattery = GetActiveBattery();
            return activeBattery?.CapacityAh ?? 0;
        }

        public decimal GetMinSoc0to1()
        {
            // Picks the on-grid or off-grid configured minimum by the snapshot's grid state; an
            // unset value counts as 0.
            var minSoc = (BatteryEnergyStatics.IsOnGrid(system) ? configuration.MinSoC0to1 : configuration.MinSoCOffGrid0to1) ?? 0;
            return minSoc;
        }

        #region Battery Ramp Rate based Max Charge/Discharge

        public WattHour EstimateMaxSystemBatteryChargingCapabilityWh()
        {
            // A watt limit times one hour gives the watt-hours one hour at full power would move.
            var maxChargingPower_1h = GetBatteryMaxChargeW() * TimeSpan.FromHours(1);

            return (0.9m - GetMinSoc0to1()) * maxChargingPower_1h;
        }

        public WattHour EstimateMaxSystemBatteryDischargingCapabilityWh()
        {
            var maxDischargingPower_1h = GetBatteryMaxDischargeW()* TimeSpan.FromHours(1);

            return (1.0m - GetMinSoc0to1()) * maxDischargingPower_1h;
        }

        public Ampere GetBatteryMaxChargeA()
        {
            // No store, or a store with zero units, means no charging is possible; this guard also
            // keeps the later specification and store reads from running without a snapshot.
            if (this.system?.EnergyStore == null || this.system?.EnergyStore?.StorageUnitCount == 0)
            {
                return 0 * Ampere.Unit;
            }

            var limits = new List<Ampere>
            {
                specification.MaximumMaxChargeCurrentAmpere * Ampere.Unit
            };

            // The per-unit limit is scaled by the unit count, e.g. 50 A per unit over 2 units
            // gives 100 A; the product stays null when either value is missing.
            var storeLimit = this.system.EnergyStore.MinMaxChargeCurrentA * this.system.EnergyStore.StorageUnitCount;
            if (storeLimit.HasValue)
            {
                // Converted through decimal to take its magnitude, matching the sign handling of
                // the configured current.
                limits.Add(Math.Abs(storeLimit.Value.AsDecimal(Ampere.Unit)) * Ampere.Unit);
            }

            if (configuration.MaxChargeCurrent.HasValue)
            {
                limits.Add(Math.Abs(configuration.MaxChargeCurrent.Value.Value) * Ampere.Unit);
            }

            return limits.Min();
        }

        public Ampere GetBatteryMaxDischargeA()
        {
            if (this.system?.EnergyStore == null || this.system?.EnergyStore?.StorageUnitCount == 0)
            {
                return 0 * Ampere.Unit;
            }

            var limits = new List<Ampere>
            {
                specification.MaximumMaxDischargeCurrentAmpere * Ampere.Unit
            };

            // Same scaling as the charge case, using the per-unit discharge current limit.
            var storeLimit = this.system.EnergyStore.MinMaxDischargeCurrentA * this.system.EnergyStore.StorageUnitCount;
            if (storeLimit.HasValue)
            {
                limits.Add(Math.Abs(storeLimit.Value.AsDecimal(Ampere.Unit)) * Ampere.Unit);
            }

            if (configuration.MaxDischargeCurrent.HasValue)
            {
                limits.Add(Math.Abs(configuration.MaxDischargeCurrent.Value.Value) * Ampere.Unit);
            }

            return limits.Min();
        }

        public Watt GetBatteryMaxChargeW()
        {
            if (this.system?.EnergyStore == null || this.system?.EnergyStore?.StorageUnitCount == 0)
            {
                return 0 * Watt.Unit;
            }

            // Current limits are converted to power at the store's reported voltage, and also at
            // the configured maximum charge voltage when one is set, and the smallest power wins.
            var maxChargeA = GetBatteryMaxChargeA();
            var limits = new List<Watt>
            {
                specification.MaximumBatteryChargePowerInWatts * Watt.Unit,
                (maxChargeA * this.system.EnergyStore.VoltageV)
            };

            if (configuration.MaxChargeVoltage.HasValue)
            {
                limits.Add(maxChargeA * configuration.MaxChargeVoltage.Value);
            }

            return limits.Min();
        }

        public Watt GetBatteryMaxDischargeW()
        {
            if (this.system?.EnergyStore == null || this.system?.EnergyStore?.StorageUnitCount == 0)
            {
                return 0 * Watt.Unit;
            }

            var maxDischargeA = GetBatteryMaxDischargeA();
            var limits = new List<Watt>
            {
                specification.MaximumBatteryDischargePowerInWatts * Watt.Unit,
                (maxDischargeA * this.system.EnergyStore.VoltageV)
            };

            if (configuration.MaxChargeVoltage.HasValue)
            {
                limits.Add(maxDischargeA * configuration.MaxChargeVoltage.Value);
            }

            return limits.Min();
        }

        #endregion

        private decimal GetMinSocOffGrid0to1() => configuration.MinSoCOffGrid0to1 ?? 0;

        /// <summary>
        /// Returns null without a snapshot, which the energy and state-of-charge methods turn into
        /// zero.
        /// </summary>
        private IEnergyStore? GetActiveBattery()
        {
            if (system == null)
            {
                return null;
            }

            // The store as reported by the inverter is preferred; the site's energy store is the
            // fallback.
            return system.EnergyStoreAsSeenByInverter ?? system.EnergyStore;
        }

        private static WattHour CalculateTotalEnergyInAFullBatteryWh(Capacity capacityAh, Volt nominalVoltageV)
        {
            return capacityAh * nominalVoltageV;
        }
    }
}
