/*
 * Holds one snapshot of household AC load telemetry: voltage, current, power, frequency, a
 * connection status, per-phase entries, and daily energy and peak figures. Values arrive either as
 * plain numbers or as unit-typed quantities, which the second constructor converts to doubles
 * before storing them in the same properties. Each property carries SystemStatus and Display
 * metadata (range, log level, role, visibility, unit label, caption) for any code that reads these
 * attributes. Clone returns a copy whose phase list can change without touching the source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class ACLoadStatus : ICloneable
    {
        /// <summary>
        /// The properties read and write these backing fields without checks, so null means no
        /// reading and out-of-range values are stored as given.
        /// </summary>
        private double? voltage;

        private double? current;

        private double? power;

        private double? frequency;

        private double? dayTotalEnergy;

        private double? dayMaxPower;

        private long? maxPowerEpoch;

        /// <summary>
        /// Leaves every reading null, Status at its enum default and Phases null.
        /// </summary>
        public ACLoadStatus()
        {
        }

        /// <summary>
        /// Stores the numbers exactly as passed, with no conversion, so callers should already hold
        /// them in the units named by each Units label (V, A, W, Hz, kWh). The phases list is kept
        /// by reference, so later edits to the caller's list show up here.
        /// </summary>
        public ACLoadStatus(
            double? v,
            double? i,
            double? p,
            double? f,
            SystemStatusEnums.Status status,
            List<ACLoadPhase> phases,
            double? dayTotalE,
            double? dayMaxP,
            long? maxPEpoch)
        {
            this.V = v;
            this.I = i;
            this.P = p;
            this.F = f;
            this.Status = status;
            this.Phases = phases;
            this.DayTotalE = dayTotalE;
            this.DayMaxP = dayMaxP;
            this.MaxPEpoch = maxPEpoch;
        }

        /// <summary>
        /// Converts each quantity with AsDouble into the unit that matches its Units label, so a
        /// WattHour day total is stored in kWh. Phases is again kept by reference.
        /// </summary>
        public ACLoadStatus(
            Volt? v,
            Ampere? i,
            Watt? p,
            Frequency? f,
            SystemStatusEnums.Status status,
            List<ACLoadPhase> phases,
            WattHour? dayTotalE,
            Watt? dayMaxP,
            long? maxPEpoch)
        {
            // The null-conditional calls leave V, I, P and F null when no quantity is given. The
            // second argument is 2 for voltage, current and frequency, and 0 for the power values.
            this.V = v?.AsDouble(Volt.Unit, 2);
            this.I = i?.AsDouble(Ampere.Unit, 2);
            this.P = p?.AsDouble(Watt.Unit, 0);
            this.F = f?.AsDouble(Frequency.Unit, 2);
            this.Status = status;
            this.Phases = phases;
            // These lines call AsDouble on the nullable value itself, so the result for a missing
            // day total or peak depends on how that extension treats null.
            this.DayTotalE = dayTotalE.AsDouble(WattHour.Kilo, 2);
            this.DayMaxP = dayMaxP.AsDouble(Watt.Unit, 0);
            this.MaxPEpoch = maxPEpoch;
        }

        /// <summary>
        /// MinValue and MaxValue declare a range (230 to 250 here) alongside log level, role,
        /// visibility and unit label. The setter does not enforce that range.
        /// </summary>
        [SystemStatus(
            MinValue = 230,
            MaxValue = 250,
            LogLevel = LogLevels.LEVEL3,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = "V")]
        [Display(
            Name = "Voltage",
            Description = "Voltage in the household circuits")]
        public double? V
        {
            get
            {
                return this.voltage;
            }

            set
            {
                this.voltage = value;
            }
        }

        [SystemStatus(
            MinValue = 0,
            MaxValue = 200,
            LogLevel = LogLevels.LEVEL3,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = "A")]
        [Display(
            Name = "Current",
            Description = "Electric current being used in the household (not including the backup circuit)")]
        [DisplayExtended(
            Name = "Current",
            Description = "Electric current being used in the household")]
        public double? I
        {
            get
            {
                return this.current;
            }

            set
            {
                this.current = value;
            }
        }

        [SystemStatus(
            MinValue = 0,
            MaxValue = 10000,
            LogLevel = LogLevels.LEVEL1,
            Role = Roles.USER,
            Visibility = Visibilities.SIMPLE,
            Units = "W")]
        [Display(
            Name = "Power",
            Description = "Power being used by household loads (not including the backup circuit)")]
        [DisplayExtended(
            Name = "Power",
            Description = "Power being used by household loads")]
        public double? P
        {
            get
            {
                return this.power;
            }

            set
            {
                this.power = value;
            }
        }

        [SystemStatus(
            MinValue = 45,
            MaxValue = 55,
            LogLevel = LogLevels.LEVEL5,
            Role = Roles.USER,
            Visibility = Visibilities.NONE,
            Units = "Hz")]
        [Display(
            Name = "Frequency",
            Description = "Frequency of electricity in the household circuits (matches the grid frequency)")]
        public double? F
        {
            get
            {
                return this.frequency;
            }

            set
            {
                this.frequency = value;
            }
        }

        [SystemStatus(
            LogLevel = LogLevels.LEVEL1,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = "")]
        [Display(
            Name = "Status",
            Description = "Connection state")]
        public SystemStatusEnums.Status Status { get; set; }

        [SystemStatus(
            LogLevel = LogLevels.LEVEL1,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = "")]
        [Display(
            Name = "Phases",
            Description = "Different AC power phases for the Load")]
        public List<ACLoadPhase> Phases { get; set; }

        [SystemStatus(
            MinValue = 0,
            MaxValue = 2000,
            LogLevel = LogLevels.LEVEL2,
            Role = Roles.USER,
            Visibility = Visibilities.SIMPLE,
            Units = "kWh")]
        [Display(
            Name = "Day Total",
            Description = "Total energy used this day by the household including the backup circuit")]
        [DisplayExtended(
            Name = "Day Total",
            Description = "Total energy used this day by the household")]
        public double? DayTotalE
        {
            get
            {
                return this.dayTotalEnergy;
            }

            set
            {
                this.dayTotalEnergy = value;
            }
        }

        [SystemStatus(
            MinValue = 0,
            MaxValue = 50000,
            LogLevel = LogLevels.LEVEL2,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = "W")]
        [Display(
            Name = "Maximum Power",
            Description = "Peak household load for the day (10 sec average)")]
        public double? DayMaxP
        {
            get
            {
                return this.dayMaxPower;
            }

            set
            {
                this.dayMaxPower = value;
            }
        }

        /// <summary>
        /// Both constructors pass this raw long through unchanged. Its declared range tops out at
        /// 9999999999, and it is tagged with Role SYSTEM_ADMIN rather than USER.
        /// </summary>
        [SystemStatus(
            MinValue = 0,
            MaxValue = 9999999999,
            LogLevel = LogLevels.LEVEL3,
            Role = Roles.SYSTEM_ADMIN,
            Visibility = Visibilities.DETAILED,
            Units = "")]
        [Display(
            Name = "Time of max power",
            Description = "Time of max power")]
        public long? MaxPEpoch
        {
            get
            {
                return this.maxPowerEpoch;
            }

            set
            {
                this.maxPowerEpoch = value;
            }
        }

        /// <summary>
        /// MemberwiseClone copies every nullable number and the Status value outright, but it would
        /// leave both objects sharing one Phases list.
        /// </summary>
        public object Clone()
        {
            var clone = (ACLoadStatus)this.MemberwiseClone();
            // ToList builds a new list, so adding or removing phases on the clone leaves the
            // original alone. The ACLoadPhase items themselves are not cloned, and a null Phases
            // stays null.
            clone.Phases = this.Phases?.ToList();

            return clone;
        }
    }
}
