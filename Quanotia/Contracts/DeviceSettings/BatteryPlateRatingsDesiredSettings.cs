/*
 * Holds four optional charge and discharge limits for the battery (maximum charge and discharge
 * current, a charge-voltage ceiling and a discharge-voltage floor), with value equality over all
 * four.
 */
namespace Quanotia.Contracts.DeviceSettings;

using System;
using System.Collections.Generic;
using Units;

/// <summary>
///     Desired plate rating settings for the battery.
/// </summary>
public class BatteryPlateRatingsDesiredSettings : IEquatable<BatteryPlateRatingsDesiredSettings>
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="BatteryPlateRatingsDesiredSettings" /> class.
    /// </summary>
    public BatteryPlateRatingsDesiredSettings(
        Ampere? chargeCurrentMaxA,
        Ampere? dischargeCurrentMaxA,
        Volt? chargeVoltageMaxV,
        Volt? dischargeVoltageMinV
    ) {
        // Each value is stored as given and may be null, and nothing ties the voltages together,
        // so a ChargeVoltageMaxV below DischargeVoltageMinV is accepted.
        ChargeCurrentMaxA = chargeCurrentMaxA;
        DischargeCurrentMaxA = dischargeCurrentMaxA;
        ChargeVoltageMaxV = chargeVoltageMaxV;
        DischargeVoltageMinV = dischargeVoltageMinV;
    }

    /// <summary>
    /// All four setters are public and feed Equals and GetHashCode, so editing a limit changes both
    /// the equality and the hash of the instance.
    /// </summary>
    public Ampere? ChargeCurrentMaxA { get; set; }

    public Ampere? DischargeCurrentMaxA { get; set; }

    public Volt? ChargeVoltageMaxV { get; set; }

    public Volt? DischargeVoltageMinV { get; set; }

    public override bool Equals(object? obj) {
        return this.Equals(obj as BatteryPlateRatingsDesiredSettings);
    }

    public bool Equals(BatteryPlateRatingsDesiredSettings? other) {
        return other != null && this.ChargeCurrentMaxA == other.ChargeCurrentMaxA && this.DischargeCurrentMaxA == other.DischargeCurrentMaxA && this.ChargeVoltageMaxV == other.ChargeVoltageMaxV && this.DischargeVoltageMinV == other.DischargeVoltageMinV;
    }

    public override int GetHashCode() {
        // Uses the same seed, multiply and add scheme over the four limits in the order Equals
        // checks them; a null limit contributes 0.
        var hashCode = 1856145749;
        hashCode = (hashCode * -1521134295) + EqualityComparer<Ampere?>.Default.GetHashCode(this.ChargeCurrentMaxA);
        hashCode = (hashCode * -1521134295) + EqualityComparer<Ampere?>.Default.GetHashCode(this.DischargeCurrentMaxA);
        hashCode = (hashCode * -1521134295) + EqualityComparer<Volt?>.Default.GetHashCode(this.ChargeVoltageMaxV);
        hashCode = (hashCode * -1521134295) + EqualityComparer<Volt?>.Default.GetHashCode(this.DischargeVoltageMinV);
        return hashCode;
    }
}
