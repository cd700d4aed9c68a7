/*
 * Carries a battery configuration as values fixed by the constructor, except the two
 * state-of-charge ranges and the switch flag, which stay settable afterwards. Range members are
 * MinMaxValueDto, whose own == and GetHashCode drive this class's equality, while strings and
 * nullable numbers compare by value. The object overload of Equals casts with as, so any argument
 * that is not a BatterySettingsDto, including null, reaches the typed overload as null and yields
 * false.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// Equality and hashing cover every property except QuanotiaBatterySwitch, so instances
    /// differing only in that flag compare equal.
    /// </summary>
    public class BatterySettingsDto : IEquatable<BatterySettingsDto>
    {
        public BatterySettingsDto(string manufacturer, MinMaxValueDto batteryCount,
            MinMaxValueDto maxChargeCurrent,
            decimal? maxChargeVoltageV, MinMaxValueDto maxDischargeCurrent,
            MinMaxValueDto minSoc, MinMaxValueDto minOffgridSoc, int? totalCapacityAh, string batteryType = null,  bool quanotiaBatterySwitch = false)
        {
            Manufacturer = manufacturer;
            BatteryCount = batteryCount;
            MaxChargeCurrent = maxChargeCurrent;
            MaxChargeVoltageV = maxChargeVoltageV;
            MaxDischargeCurrent = maxDischargeCurrent;
            MinSoc = minSoc;
            MinOffgridSoc = minOffgridSoc;
            TotalCapacityAh = totalCapacityAh;
            BatteryType = batteryType;
            QuanotiaBatterySwitch = quanotiaBatterySwitch;
        }

        public string Manufacturer { get; }
        public MinMaxValueDto BatteryCount { get; }
        public MinMaxValueDto MaxChargeCurrent { get; }

        public decimal? MaxChargeVoltageV { get; }
        public MinMaxValueDto MaxDischargeCurrent { get; }

        /// <summary>
        /// Settable and part of both Equals and GetHashCode, so changing it alters the hash of an
        /// instance already stored as a key in a hashed collection.
        /// </summary>
        public MinMaxValueDto MinSoc { get; set; }
        
        public MinMaxValueDto MinOffgridSoc { get; set; }

        public int? TotalCapacityAh { get; }
        public string BatteryType { get; }
        
        public bool QuanotiaBatterySwitch { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as BatterySettingsDto);
        }

        public bool Equals(BatterySettingsDto other)
        {
            // The leading null check and && short-circuiting mean the later ?. operators never see
            // null; string fields use ordinal value comparison.
            return other != null &&
                   Manufacturer == other?.Manufacturer &&
                    BatteryCount == other.BatteryCount &&
                    MaxChargeCurrent == other.MaxChargeCurrent &&
                   MaxChargeVoltageV == other.MaxChargeVoltageV &&
                    MaxDischargeCurrent == other.MaxDischargeCurrent &&
                    MinSoc == other.MinSoc &&
                    MinOffgridSoc == other.MinOffgridSoc &&
                   TotalCapacityAh == other.TotalCapacityAh &&
                   BatteryType == other?.BatteryType;
        }

        public override int GetHashCode()
        {
            var hashCode = 998178728;
            // Null strings contribute 0; fields are folded in a different order than Equals checks
            // them, which is harmless since only the set of fields must match.
            hashCode = hashCode * -1521134295 + (Manufacturer?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (BatteryType?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + BatteryCount.GetHashCode();
            hashCode = hashCode * -1521134295 + MaxChargeCurrent.GetHashCode();
            hashCode = hashCode * -1521134295 + MaxChargeVoltageV.GetHashCode();
            hashCode = hashCode * -1521134295 + MaxDischargeCurrent.GetHashCode();
            hashCode = hashCode * -1521134295 + MinSoc.GetHashCode();
            hashCode = hashCode * -1521134295 + MinOffgridSoc.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(TotalCapacityAh);
            return hashCode;
        }
    }
}
