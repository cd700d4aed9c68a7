/*
 * Describes a battery as overall figures plus a list of BatteryModuleInformationDto, one object
 * per module, each built by copying constructor arguments into properties. Totals and module
 * readings are nullable unit values, and neither class checks its arguments.
 */
using NodaTime;
using Quanotia.Units;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api
{
    public class BatteryInformationDto
    {
        public BatteryInformationDto(DateTime infoAgeUtc, string manufacturer, string status, Capacity? totalCapacity, Watt? totalPower, decimal? totalSoC0To1, Volt? totalVoltage, List<BatteryModuleInformationDto> batteryModules)
        {
            InformationAgeUtc = infoAgeUtc;
            Manufacturer = manufacturer;
            Status = status;
            TotalCapacity = totalCapacity;
            TotalPower = totalPower;
            TotalSoC0To1 = totalSoC0To1;
            TotalVoltage = totalVoltage;
            BatteryModules = batteryModules;
        }

        /// <summary>
        /// The only settable member, so a holder can update the timestamp after construction while
        /// the other values stay fixed.
        /// </summary>
        public DateTime InformationAgeUtc
        {
            get; set;
        }
        public string Manufacturer { get; }

        public string Status { get; }

        public Capacity? TotalCapacity { get; }

        public Watt? TotalPower { get; }

        public decimal? TotalSoC0To1 { get; }

        public Volt? TotalVoltage { get; }

        /// <summary>
        /// The list passed in is kept by reference, not copied, so later changes made by the caller
        /// show through here.
        /// </summary>
        public List<BatteryModuleInformationDto> BatteryModules { get; }

    }

    public class BatteryModuleInformationDto
    {
        public BatteryModuleInformationDto(Capacity? capacity, Volt? voltage, Ampere? current, decimal? soc0to1, string status)
        {
            Capacity = capacity;
            Voltage = voltage;
            Current = current;
            SoC0to1 = soc0to1;
            Status = status;
        }

        public Capacity? Capacity { get; }
        public Volt? Voltage { get; }
        public Ampere? Current { get; }
        public decimal? SoC0to1 { get; }
        public string Status { get; }
    }
}
