/*
 * Holds battery manager settings read back from the device as nullable values, set once through a
 * constructor; every property except CommsFailureDisconnectTimeS is read-only from outside. Equals
 * and GetHashCode cover the same seventeen properties, so two read-backs can be compared or used
 * as keys. GetDifferences pairs each reported value with the same-named value from a
 * BatteryManagerDesiredSettings and collects ConfigurationDifference entries. The nested firmware
 * block is handed to BatteryFirmwareReportedSettings, both for equality and for its differences.
 */
namespace Quanotia.Contracts.DeviceSettings;

using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Telemetry;
using Units;

/// <summary>
///     Settings from battery device we read back.
/// </summary>
public class BatteryManagerReportedSettings : IEquatable<BatteryManagerReportedSettings>
{
    /// <summary>
    /// Takes every read-back value in one call and stores each argument unchanged, so null stays
    /// null and no range check is applied; a negative delayMs, for example, is kept as given.
    /// </summary>
    public BatteryManagerReportedSettings(
        Manufacturer? manufacturer,
        int? batteryCount,
        int? delayMs,
        bool? disallowAutomaticSoftwareStartup,
        bool? disallowAutomaticHardwareStartup,
        bool? disallowAutomaticSoftwareShutdown,
        bool? disallowAutomaticInternalProtectionRecovery,
        int? commsFailureDisconnectTimeS,
        BatteryFirmwareReportedSettings? firmware,
        bool? disableAutoChargeBelowMinSoC,
        int? autoChargeBelowMinSoCThresholdPercent,
        Watt? autoChargeBelowMinSoCPowerW,
        bool? interlocksEnabled,
        bool? autoForceChargeFromBMSRequest,
        bool? autoBalanceChargeFromBMSRequest,
        Watt? autoChargePowerW,
        LVControlMethod? lvControlMethod
    ) {
        Manufacturer = manufacturer;
        this.BatteryCount = batteryCount;
        this.DelayMs = delayMs;
        this.DisallowAutomaticSoftwareStartup = disallowAutomaticSoftwareStartup;
        this.DisallowAutomaticHardwareStartup = disallowAutomaticHardwareStartup;
        this.DisallowAutomaticSoftwareShutdown = disallowAutomaticSoftwareShutdown;
        this.DisallowAutomaticInternalProtectionRecovery = disallowAutomaticInternalProtectionRecovery;
        this.CommsFailureDisconnectTimeS = commsFailureDisconnectTimeS;
        this.Firmware = firmware;
        this.DisableAutoChargeBelowMinSoC = disableAutoChargeBelowMinSoC;
        this.AutoChargeBelowMinSoCThresholdPercent = autoChargeBelowMinSoCThresholdPercent;
        this.AutoChargeBelowMinSoCPowerW = autoChargeBelowMinSoCPowerW;
        this.InterlocksEnabled = interlocksEnabled;
        this.AutoForceChargeFromBMSRequest = autoForceChargeFromBMSRequest;
        this.AutoBalanceChargeFromBMSRequest = autoBalanceChargeFromBMSRequest;
        this.AutoChargePowerW = autoChargePowerW;
        this.LVControlMethod = lvControlMethod;
    }

    /// <summary>
    /// Shortcut for a read-back that only identifies the hardware: the fifteen positional default
    /// arguments fill delayMs through lvControlMethod in order, and all become null because every
    /// one of those parameters is nullable. A parameter added to the full constructor needs a
    /// matching default in the same position here.
    /// </summary>
    public BatteryManagerReportedSettings(
        Manufacturer? manufacturer,
        int? batteryCount
    ) : this(
        manufacturer,
        batteryCount,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default) {
    }

    /// <summary>
    /// JsonProperty lets Json.NET include this property and write it through the private setter
    /// during deserialization; BatteryCount below carries the same attribute, the other properties
    /// do not.
    /// </summary>
    [JsonProperty]
    public Manufacturer? Manufacturer { get; private set; }

    [JsonProperty]
    public int? BatteryCount { get; private set; }

    public int? DelayMs { get; private set; }

    public bool? DisallowAutomaticSoftwareStartup { get; private set; }

    public bool? DisallowAutomaticHardwareStartup { get; private set; }

    public bool? DisallowAutomaticSoftwareShutdown { get; private set; }

    public bool? DisallowAutomaticInternalProtectionRecovery { get; private set; }

    /// <summary>
    /// This setter is public, so callers can change the timeout after construction; because the
    /// value takes part in Equals and GetHashCode, changing it on an instance already held in a
    /// hash-based collection changes that instance's hash.
    /// </summary>
    public int? CommsFailureDisconnectTimeS { get; set; }

    /// <summary>
    /// Nested firmware read-back, compared through EqualityComparer rather than ==, with its
    /// differences produced by BatteryFirmwareReportedSettings.GetDifferences.
    /// </summary>
    public BatteryFirmwareReportedSettings? Firmware { get; private set; }

    public bool? DisableAutoChargeBelowMinSoC { get; private set; }

    public int? AutoChargeBelowMinSoCThresholdPercent { get; private set; }

    public Watt? AutoChargeBelowMinSoCPowerW { get; private set; }

    public bool? InterlocksEnabled { get; private set; }

    public bool? AutoForceChargeFromBMSRequest { get; private set; }

    public bool? AutoBalanceChargeFromBMSRequest { get; private set; }

    public Watt? AutoChargePowerW { get; private set; }

    public LVControlMethod? LVControlMethod { get; private set; }

    /// <summary>
    /// A null argument or an object of an unrelated type becomes null through the as cast, so the
    /// typed overload returns false.
    /// </summary>
    public override bool Equals(object? obj) {
        return this.Equals(obj as BatteryManagerReportedSettings);
    }

    /// <summary>
    /// For the nullable properties two nulls count as equal, while null against a value does not:
    /// BatteryCount null vs null passes, null vs 2 fails. Firmware goes through the default
    /// EqualityComparer, which handles a null on either side before calling the firmware's own
    /// Equals.
    /// </summary>
    public bool Equals(BatteryManagerReportedSettings? other) {
        return other != null
            && this.Manufacturer == other.Manufacturer
            && this.BatteryCount == other.BatteryCount
            && this.DelayMs == other.DelayMs
            && this.DisallowAutomaticSoftwareStartup == other.DisallowAutomaticSoftwareStartup
            && this.DisallowAutomaticHardwareStartup == other.DisallowAutomaticHardwareStartup
            && this.DisallowAutomaticSoftwareShutdown == other.DisallowAutomaticSoftwareShutdown
            && this.DisallowAutomaticInternalProtectionRecovery == other.DisallowAutomaticInternalProtectionRecovery
            && this.CommsFailureDisconnectTimeS == other.CommsFailureDisconnectTimeS
            && this.DisableAutoChargeBelowMinSoC == other.DisableAutoChargeBelowMinSoC
            && this.AutoChargeBelowMinSoCThresholdPercent == other.AutoChargeBelowMinSoCThresholdPercent
            && this.AutoChargeBelowMinSoCPowerW == other.AutoChargeBelowMinSoCPowerW
            && EqualityComparer<BatteryFirmwareReportedSettings?>.Default.Equals(this.Firmware, other.Firmware)
            && this.InterlocksEnabled == other.InterlocksEnabled
            && this.AutoForceChargeFromBMSRequest == other.AutoForceChargeFromBMSRequest
            && this.AutoBalanceChargeFromBMSRequest == other.AutoBalanceChargeFromBMSRequest
            && this.AutoChargePowerW == other.AutoChargePowerW
            && this.LVControlMethod == other.LVControlMethod;
    }

    public override int GetHashCode() {
        // Starts from a fixed seed and, for each property in the same set Equals checks,
        // multiplies the running value and adds that property's hash; the default comparers give 0
        // for null, so unreported values still take part in the mix. Equal instances therefore get
        // equal hashes, as long as this list and Equals stay in step when a property is added.
        var hashCode = 1176746269;
        hashCode = (hashCode * -1521134295) + EqualityComparer<Manufacturer?>.Default.GetHashCode(this.Manufacturer);
        hashCode = (hashCode * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(this.BatteryCount);
        hashCode = (hashCode * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(this.DelayMs);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<bool?>.Default.GetHashCode(this.DisallowAutomaticSoftwareStartup);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<bool?>.Default.GetHashCode(this.DisallowAutomaticHardwareStartup);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<bool?>.Default.GetHashCode(this.DisallowAutomaticSoftwareShutdown);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<bool?>.Default.GetHashCode(this.DisallowAutomaticInternalProtectionRecovery);
        hashCode = (hashCode * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(this.CommsFailureDisconnectTimeS);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<bool?>.Default.GetHashCode(this.DisableAutoChargeBelowMinSoC);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<int?>.Default.GetHashCode(this.AutoChargeBelowMinSoCThresholdPercent);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<Watt?>.Default.GetHashCode(this.AutoChargeBelowMinSoCPowerW);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<BatteryFirmwareReportedSettings?>.Default.GetHashCode(this.Firmware);
        hashCode = (hashCode * -1521134295) + EqualityComparer<bool?>.Default.GetHashCode(this.InterlocksEnabled);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<bool?>.Default.GetHashCode(this.AutoForceChargeFromBMSRequest);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<bool?>.Default.GetHashCode(this.AutoBalanceChargeFromBMSRequest);
        hashCode = (hashCode * -1521134295) + EqualityComparer<Watt?>.Default.GetHashCode(this.AutoChargePowerW);
        hashCode = (hashCode * -1521134295)
            + EqualityComparer<LVControlMethod?>.Default.GetHashCode(this.LVControlMethod);
        return hashCode;
    }

    /// <summary>
    /// Builds the list in property declaration order, giving ConfigurationDifference.Add the
    /// property name, then the desired value, then the reported value, so every entry is keyed by
    /// the same names the properties carry on this class.
    /// </summary>
    internal IEnumerable<ConfigurationDifference> GetDifferences(BatteryManagerDesiredSettings desired) {
        var differences = new List<ConfigurationDifference>();
        ConfigurationDifference.Add(differences, nameof(Manufacturer), desired.Manufacturer, this.Manufacturer);
        ConfigurationDifference.Add(differences, nameof(this.BatteryCount), desired.BatteryCount, this.BatteryCount);
        ConfigurationDifference.Add(differences, nameof(this.DelayMs), desired.DelayMs, this.DelayMs);
        ConfigurationDifference.Add(differences, nameof(this.DisallowAutomaticSoftwareStartup), desired.DisallowAutomaticSoftwareStartup, this.DisallowAutomaticSoftwareStartup);
        ConfigurationDifference.Add(differences, nameof(this.DisallowAutomaticHardwareStartup), desired.DisallowAutomaticHardwareStartup, this.DisallowAutomaticHardwareStartup);
        ConfigurationDifference.Add(differences, nameof(this.DisallowAutomaticSoftwareShutdown), desired.DisallowAutomaticSoftwareShutdown, this.DisallowAutomaticSoftwareShutdown);
        ConfigurationDifference.Add(differences, nameof(this.DisallowAutomaticInternalProtectionRecovery), desired.DisallowAutomaticInternalProtectionRecovery, this.DisallowAutomaticInternalProtectionRecovery);
        ConfigurationDifference.Add(differences, nameof(this.CommsFailureDisconnectTimeS), desired.CommsFailureDisconnectTimeS, this.CommsFailureDisconnectTimeS);
        // The firmware block is expanded by the static helper into any number of entries; unlike
        // the Add calls around it, the helper takes the reported value first and the desired value
        // second. Its entries land between CommsFailureDisconnectTimeS and
        // DisableAutoChargeBelowMinSoC in the result.
        differences.AddRange(BatteryFirmwareReportedSettings.GetDifferences(this.Firmware, desired.Firmware));
        ConfigurationDifference.Add(differences, nameof(this.DisableAutoChargeBelowMinSoC), desired.DisableAutoChargeBelowMinSoC, this.DisableAutoChargeBelowMinSoC);
        ConfigurationDifference.Add(differences, nameof(this.AutoChargeBelowMinSoCThresholdPercent), desired.AutoChargeBelowMinSoCThresholdPercent, this.AutoChargeBelowMinSoCThresholdPercent);
        ConfigurationDifference.Add(differences, nameof(this.AutoChargeBelowMinSoCPowerW), desired.AutoChargeBelowMinSoCPowerW, this.AutoChargeBelowMinSoCPowerW);
        ConfigurationDifference.Add(differences, nameof(this.InterlocksEnabled), desired.InterlocksEnabled, this.InterlocksEnabled);
        ConfigurationDifference.Add(differences, nameof(this.AutoForceChargeFromBMSRequest), desired.AutoForceChargeFromBMSRequest, this.AutoForceChargeFromBMSRequest);
        ConfigurationDifference.Add(differences, nameof(this.AutoBalanceChargeFromBMSRequest), desired.AutoBalanceChargeFromBMSRequest, this.AutoBalanceChargeFromBMSRequest);
        ConfigurationDifference.Add(differences, nameof(this.AutoChargePowerW), desired.AutoChargePowerW, this.AutoChargePowerW);
        ConfigurationDifference.Add(differences, nameof(this.LVControlMethod), desired.LVControlMethod, this.LVControlMethod);
        // The list is fully built before it is returned, so enumerating the result more than once
        // does not re-run the comparisons.
        return differences;
    }
}
