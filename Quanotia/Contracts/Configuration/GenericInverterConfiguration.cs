/*
 * Gathers battery limits, state-of-charge floors, and site export and generation limits into one
 * immutable inverter configuration, built from one of two sources. FromSettings reads a settings
 * reader and prefers reported over desired battery values, while the helper's
 * FromElectricalConfiguration maps an ElectricalConfiguration record. State-of-charge percentages
 * from either source are divided by 100, so the stored values run from 0 to 1.
 */
using System.Linq;
using Cloud.Entities.EntityHelpers;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;

namespace Quanotia.Contracts.Configuration;

public class GenericInverterConfiguration
{
    public GenericInverterConfiguration(
        decimal? minSoC0to1,
        decimal? minSoCOffGrid0to1,
        Ampere? maxDischargeCurrent,
        Ampere? maxChargeCurrent,
        Volt? maxChargeVoltage,
        Watt? functionalSiteExportLimit,
        bool hasBatteries
    )
    {
        MinSoC0to1 = minSoC0to1;
        MinSoCOffGrid0to1 = minSoCOffGrid0to1;
        MaxDischargeCurrent = maxDischargeCurrent;
        MaxChargeCurrent = maxChargeCurrent;
        MaxChargeVoltage = maxChargeVoltage;
        FunctionalSiteExportLimit = functionalSiteExportLimit;
        HasBatteries = hasBatteries;
    }

    /// <summary>
    /// Chains to the seven-argument constructor for the shared values and then adds the hard and
    /// soft generation and export limits; through the shorter constructor those four stay null.
    /// </summary>
    public GenericInverterConfiguration(
        decimal? minSoC0to1,
        decimal? minSoCOffGrid0to1,
        Ampere? maxDischargeCurrent,
        Ampere? maxChargeCurrent,
        Volt? maxChargeVoltage,
        Watt? functionalSiteExportLimit,
        bool hasBatteries,
        VoltAmps? functionalHardGenerationLimit,
        VoltAmps? functionalSoftGenerationLimit,
        Watt? functionalHardExportLimit,
        Watt? functionalSoftExportLimit
    )
        : this(
            minSoC0to1,
            minSoCOffGrid0to1,
            maxDischargeCurrent,
            maxChargeCurrent,
            maxChargeVoltage,
            functionalSiteExportLimit,
            hasBatteries
        )
    {
        FunctionalHardGenerationLimit = functionalHardGenerationLimit;
        FunctionalSoftGenerationLimit = functionalSoftGenerationLimit;
        FunctionalHardExportLimit = functionalHardExportLimit;
        FunctionalSoftExportLimit = functionalSoftExportLimit;
    }

    public decimal? MinSoC0to1 { get; }
    public decimal? MinSoCOffGrid0to1 { get; }
    public Ampere? MaxDischargeCurrent { get; }
    public Ampere? MaxChargeCurrent { get; }
    public Volt? MaxChargeVoltage { get; }
    public Watt? FunctionalSiteExportLimit { get; }
    public VoltAmps? FunctionalHardGenerationLimit { get; }
    public VoltAmps? FunctionalSoftGenerationLimit { get; }
    public Watt? FunctionalHardExportLimit { get; }
    public Watt? FunctionalSoftExportLimit { get; }
    public bool HasBatteries { get; }

    /// <summary>
    /// Extract setting from Device settings
    /// </summary>
    public static GenericInverterConfiguration FromSettings(ICommonSettingsReader reader)
    {
        // Reported values are read first, and desired values fill only the gaps, field by field,
        // so a partly reported battery can mix both sources.
        var batterySettingsRep = reader.GetBatterySettings(UniveralSettingSource.Reported);
        var batterySettingsDesired = reader.GetBatterySettings(UniveralSettingSource.Desired);
        var siteLimits = reader.GetSiteLimits();

        var manufacturer = batterySettingsDesired?.Manufacturer;
        // Example: a missing reported MinSoc and a desired MinSoc of 15 give 15 / 100 = 0.15, and
        // if neither is present the division yields null. Batteries count as present only when the
        // desired manufacturer is non-empty and is not the name of Manufacturer.None.
        var generic = new GenericInverterConfiguration(
            minSoC0to1: (decimal?)((batterySettingsRep?.MinSoc.Value ?? batterySettingsDesired?.MinSoc.Value) / 100.0m),
            minSoCOffGrid0to1: (decimal?)((batterySettingsRep?.MinOffgridSoc.Value ?? batterySettingsDesired?.MinOffgridSoc.Value) /
                100.0m),
            maxDischargeCurrent: batterySettingsRep?.MaxDischargeCurrent.Value ?? batterySettingsDesired?.MaxDischargeCurrent.Value,
            maxChargeCurrent: batterySettingsRep?.MaxChargeCurrent.Value ?? batterySettingsDesired?.MaxChargeCurrent.Value,
            maxChargeVoltage: batterySettingsRep?.MaxChargeVoltageV ?? batterySettingsDesired?.MaxChargeVoltageV,
            functionalSiteExportLimit: siteLimits.FunctionalSiteExportLimitW,
            hasBatteries:
            !string.IsNullOrEmpty(manufacturer) && manufacturer != Manufacturer.None.ToString(),
            functionalHardGenerationLimit: siteLimits.HardSiteGenerationLimitVA,
            functionalSoftGenerationLimit: siteLimits.SoftSiteGenerationLimitVA,
            functionalHardExportLimit: siteLimits.HardSiteExportLimitW,
            functionalSoftExportLimit: siteLimits.SoftSiteExportLimitW
        );
        return generic;
    }
}

public static class GenericInverterConfigurationHelper
{
    public static GenericInverterConfiguration FromElectricalConfiguration(ElectricalConfiguration conf)
    {
        // A null conf gives minimum SoC values of 0 rather than null, null currents, voltage and
        // export limit, and no batteries. When a BMS is detected, the auto charge and discharge
        // settings supply current and voltage; otherwise the custom ones do. The charge setting
        // feeds both the charge current and the voltage.
        var generic = new GenericInverterConfiguration(
            (decimal?)((conf?.MinimumSoC ?? 0) / 100.0m),
            (decimal?)((conf?.MinimumSoCOffGrid ?? 0) / 100.0m),
            ((conf?.BMSDetected ?? false) ? conf?.BatteryDischargeSettingsAuto : conf?.BatteryDischargeSettingsCustom)
            ?.CurrentValue,
            ((conf?.BMSDetected ?? false) ? conf?.BatteryChargeSettingsAuto : conf?.BatteryChargeSettingsCustom)
            ?.CurrentValue,
            ((conf?.BMSDetected ?? false) ? conf?.BatteryChargeSettingsAuto : conf?.BatteryChargeSettingsCustom)
            ?.VoltageValue,
            conf == null ? null : GetFunctionalSiteExportLimit(conf),
            conf != null && conf.BatteryType != BattType.None
        );
        return generic;
    }

    public static Watt? GetFunctionalSiteExportLimit(ElectricalConfiguration e)
    {
        // The limit counts as functional only when IsLimitExportPower is explicitly true and a
        // configured value exists; a null or false flag, or a missing value, gives null.
        return e.IsLimitExportPower == true && GetSiteExportLimitSetting(e) is { } x ? x : (Watt?)null;
    }

    /// <summary>
    /// Returns the site export limit
    /// </summary>
    public static Watt? GetSiteExportLimitSetting(ElectricalConfiguration configuration)
    {
        // Takes the first non-null of SiteLimit, LimitExportPower and LimitExportPowerUserValue,
        // in that order, so a set site limit hides the other two.
        var siteExportLimit = configuration?.SiteLimit ??
                              (int?)configuration?.LimitExportPower ??
                              configuration?.LimitExportPowerUserValue;


        var unit = Watt.Unit;

        // Example: a null SiteLimit and a LimitExportPower of 5000 give 5000 × Watt.Unit; when all
        // three are null the result is null.
        return siteExportLimit == null ? null : (Watt?)(siteExportLimit.GetValueOrDefault() * unit);
    }
}
