/*
 * Builds a UnifiedElectricalSettings from either a settings reader or an ElectricalConfiguration.
 * Each path first derives the generic inverter configuration and then adds power factor, shadow
 * scan, safety country, battery type and capacity. FromBoth picks the path from the status's
 * software version: when RossVersion reports IsRoss1, or the status or its version is missing, it
 * uses the electrical configuration, otherwise the reader.
 */
using System;
using System.Linq;
using Cloud.Entities.EntityHelpers;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.HardwareConfigurations;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Contracts.Configuration;

public static class UnifiedElectricalSettingsHelper
{
    public static UnifiedElectricalSettings? FromSettings(ICommonSettingsReader? reader)
    {
        if (reader == null)
        {
            //discovery
            return null;
        }

        var generic = GenericInverterConfiguration.FromSettings(reader);

        var powerFactor = reader.GetPowerFactor(UniveralSettingSource.Desired);

        var settingsProvider = new HardwareConfigurationProvider();
        var configSupplied = settingsProvider.TryIdentifyDevice(HardwareType.Inverter, reader.HardwareModel, 0, 0);

        // First throws if TryIdentifyDevice finds no profile for the model; only the first match
        // is used for the capability lookup.
        var hardwareProfile = configSupplied.First();
        WattHour? batteryCapacity = new WattHour(0);
        var plateSupportedBatteryCapacity =
            hardwareProfile.GetCapabilities(reader.HardwareModel).PlateRatedBatteryCapacityWattHours;

        // A plate-rated capacity from the hardware profile wins; only without one is capacity
        // derived from the desired total amp-hours.
        if (plateSupportedBatteryCapacity != null)
        {
            batteryCapacity = new WattHour((int)plateSupportedBatteryCapacity);
        }
        else
        {
            batteryCapacity =
                UnifiedElectricalSettings.CalculateBatteryCapacityFrom(
                    reader.GetBatterySettings(UniveralSettingSource.Desired)?.TotalCapacityAh);
        }

        var shadowScan = reader.GetShadowScanSettings(UniveralSettingSource.Desired);

        // A missing safety country becomes enum value 0 before ToString, so the name passed on is
        // not null.
        var safetyCountry = ((SafetyCountryEnum)(reader.GetGridProfileSettings(UniveralSettingSource.Desired)
            .SafetyCountry ?? 0)).ToString();


        // Battery type comes from the desired BatteryType and falls back to the desired
        // manufacturer when that is null.
        var unified = new UnifiedElectricalSettings(powerFactor.PowerFactorMinus1To1,
            shadowScan.IsShadowScanEnabled, safetyCountry, generic,
            reader.GetBatterySettings(UniveralSettingSource.Desired)?.BatteryType ??
            reader.GetBatterySettings(UniveralSettingSource.Desired)?.Manufacturer, batteryCapacity);

        return unified;
    }

    public static UnifiedElectricalSettings? FromElectricalConfiguration(ElectricalConfiguration? configuration)
    {
        var generic = GenericInverterConfigurationHelper.FromElectricalConfiguration(configuration);

        // The power factor is converted to decimal only when present; a missing one stays null
        // rather than becoming 0.
        var powerFactor = configuration?.PowerFactor is { } x ? (decimal?)(decimal)x : null;
        var batteryCapacity =
            UnifiedElectricalSettings.CalculateBatteryCapacityFrom(
                configuration?.BatteryCapacity);

        var unified = new UnifiedElectricalSettings(powerFactor,
            configuration?.ShadowScan, configuration?.SafetyCountry?.ToString(), generic,
            configuration?.BatteryManufacturer?.ToString(), batteryCapacity);

        return unified;
    }

    public static UnifiedElectricalSettings FromBoth(SystemStatus? ss, ICommonSettingsReader? reader,
        ElectricalConfiguration? electricalConfiguration)
    {
        // IsRoss1 is taken as true when there is no status or no reported software version, which
        // sends those cases down the electrical-configuration path.
        bool ross1 = ss != null && ss?.OuijaBoard?.SoftwareVersion != null
            ? new RossVersion(ss?.OuijaBoard?.SoftwareVersion).IsRoss1
            : true;

        if (ross1)
        {
            //gross but heres the go
            if (electricalConfiguration == null)
            {
                throw new ArgumentNullException(nameof(electricalConfiguration),
                    $"Missing electrical configuration '{ss?.Inverter?.InverterSN}'");
            }

            return UnifiedElectricalSettingsHelper.FromElectricalConfiguration(electricalConfiguration);
        }
        else
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader), $"Missing reader for '{ss?.Inverter?.InverterSN}'");
            }

            // The reader is non-null here, so FromSettings does not take its null-return branch.
            return UnifiedElectricalSettingsHelper.FromSettings(reader);
        }
    }
}
