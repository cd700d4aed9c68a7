/*
 * Combines the readings of a list of PV entries into one status for telemetry: total power, energy
 * totals and an overall state. Energy totals that were set explicitly take priority over sums
 * computed from the list. Power and state have no setter and are worked out from the list on every
 * read. Clone gives the copy its own list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using NodaTime;
using System.Linq;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;


namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class PVStatus : ICloneable
    {
        // Observational properties
        private double? allTimeTotalE;
        private double? dayTotalE;
        public List<PV> PVs { get; set; } = new List<PV>();

		public PVStatus() { }

		public PVStatus(List<PV> pVs, double? allTimeTotalE, double? dayTotalE)
        {
            // The caller's list is kept as is, not copied, so later changes to it show through
            // here.
            this.PVs = pVs;
            this.allTimeTotalE = allTimeTotalE;
            this.dayTotalE = dayTotalE;
        }

        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units="W" )]
        [Display(Name = "Power", Description = "The total output power" )]
        public double? P
        {
            // An empty list gives null, but Sum skips null values, so if every PV has a null P the
            // result is 0.
            get => (!PVs.Any()) ? null : PVs.Sum( pv => pv.P);
        }

        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "kWh")]
        [Display(Name = "All time total generation", Description = "The total energy generation total since installation")]
        public double? AllTimeTotalE
        {
            // Unlike DayTotalE, an empty list or all-null PV totals gives 0 rather than null.
            get => allTimeTotalE ?? PVs.Sum(pv => pv.AllTimeTotalE);
            set => allTimeTotalE = value;
        }

        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "kWh")]
        [Display(Name = "Day total generation", Description = "The total energy generated this day" )]
        public double? DayTotalE
        {
            // If the dayTotalE has been set use it, otherwise calculate it from the individual PVs
            get => dayTotalE ?? ((!PVs.Any(pv => pv.DayTotalE!=null)) ? null : PVs.Sum( pv => pv.DayTotalE));
            set => dayTotalE = value;
        }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Status", Description = "Current state of solar array" )]
        public PVStatusValue Status
        {
            // No connected PV, which includes an empty list, gives NotConnected. Otherwise any
            // Generating PV wins. For example, NotConnected plus NotGenerating gives
            // NotGenerating.
            get => !PVs.Any(pv => pv.Status != PVStatusValue.NotConnected) ? PVStatusValue.NotConnected : PVs.Exists( pv => (pv.Status == PVStatusValue.Generating)) ? PVStatusValue.Generating : PVStatusValue.NotGenerating;
        }

        public object Clone()
        {
            var clone = (PVStatus)this.MemberwiseClone();
            // A null list stays null. Otherwise the copy gets a new list, so adding or removing
            // PVs on either object leaves the other's list unchanged.
            clone.PVs = this.PVs?.ToList();
            return clone;
        }
    }
}
