using Quanotia.Units;
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Each getter accepts a null settings object as well as a null property and falls back to the
    /// documented default, so callers never need a null check before reading.
    /// </summary>
    public static class BatteryManagerDesiredSettingsExtensions
    {
        /// <summary>Gets the DisallowAutomaticSoftwareStartup, the setting for whether to automatically start battery to synchronize software state with physical modules. If not specified, default false (allow automatic starting).</summary>
        public static bool GetDisallowAutomaticSoftwareStartupWithDefault(
            this BatteryManagerDesiredSettings settings)
               => settings?.DisallowAutomaticSoftwareStartup ?? false;

        /// <summary>Gets the DisallowAutomaticHardwareStartup, the setting for whether to automatically start battery in physical modules if they are off. If not specified, default false (allow automatic starting).</summary>
        public static bool GetDisallowAutomaticHardwareStartupWithDefault(
           this BatteryManagerDesiredSettings settings)
               => settings?.DisallowAutomaticHardwareStartup ?? false;

        /// <summary>Gets the DisallowAutomaticSoftwareShutdown, the setting for whether to automatically shutdown battery to synchronize software state with physical modules. If not specified, default false (allow automatic shutdown).</summary>
        public static bool GetDisallowAutomaticSoftwareShutdownWithDefault(
                  this BatteryManagerDesiredSettings settings)
                      => settings?.DisallowAutomaticSoftwareShutdown ?? false;

        /// <summary>Gets the DisallowAutomaticInternalProtectionRecovery, the setting for whether the battery should automatically clear internal module BMS and thermal protections when possible. If not specified, default false (allow automatic protection recovery).</summary>
        public static bool GetDisallowAutomaticInternalProtectionRecoveryWithDefault(
                  this BatteryManagerDesiredSettings settings)
                      => settings?.DisallowAutomaticInternalProtectionRecovery ?? false;

        /// <summary>Gets whether software is allowed to start without an inverter, in installations with a grid-capable isolator/relay. If not specified, default false (require an inverter).</summary>
        public static bool GetAllowStartingWithoutInverterWithDefault(
                  this BatteryManagerDesiredSettings settings)
                      => settings?.AllowStartingWithoutInverter ?? false;

        /// <summary>Gets the time in seconds after detecting a comms failure at which to disconnect. If not specified, default 30s.</summary>
        public static int GetCommsFailureDisconnectTimeSWithDefault(
                  this BatteryManagerDesiredSettings settings)
                      => settings?.CommsFailureDisconnectTimeS ?? BatteryManagerDesiredSettings.DefaultCommsFailureDisconnectTimeS;

        /// <summary>Gets the time in seconds after detecting a comms failure at which to disconnect. If not specified, default 30s.</summary>
        public static NodaTime.Duration GetCommsFailureDisconnectTimeSWithDefaultAsDuration(
                  this BatteryManagerDesiredSettings settings)
                      => NodaTime.Duration.FromSeconds(GetCommsFailureDisconnectTimeSWithDefault(settings));

        /// <summary>Applies the given auto-charge settings (those that aren't null) on top of the given settings. Handy for the nested builder syntax.</summary>
        public static BatteryManagerDesiredSettings WithAutoChargeSettings(
           this BatteryManagerDesiredSettings settings,
           bool? disableAutoCharge = null,
           int? percentBelowThreshold = null,
           Watt? chargePowerW = null)
        {
            // Unlike the copy-returning builders, this mutates and returns the caller's instance,
            // so a null settings throws NullReferenceException here and every other holder of the
            // same object sees the change.
            settings.DisableAutoChargeBelowMinSoC = 
                    disableAutoCharge ?? settings.DisableAutoChargeBelowMinSoC;

            settings.AutoChargeBelowMinSoCThresholdPercent = 
                      percentBelowThreshold ?? settings.AutoChargeBelowMinSoCThresholdPercent;

            settings.AutoChargeBelowMinSoCPowerW
                       = chargePowerW ?? settings.AutoChargeBelowMinSoCPowerW;

            return settings;
        }

        /// <summary>Applies the given battery charge request settings (those that aren't null) on top of the given settings. Handy for the nested builder syntax.</summary>
        public static BatteryManagerDesiredSettings WithChargeRequestSettings(
          this BatteryManagerDesiredSettings settings,
          bool? enableAutoFullChargeRequest = null,
          bool? enableAutoBalanceChargeRequest = null,
          Watt? chargePowerW = null)
        {
            // Mutates the caller's instance in place, the same as WithAutoChargeSettings, and
            // throws on null settings; only non-null arguments overwrite, so passing null leaves a
            // value unchanged rather than clearing it.
            settings.AutoForceChargeFromBMSRequest = 
                    enableAutoFullChargeRequest ?? settings.AutoForceChargeFromBMSRequest;

            settings.AutoBalanceChargeFromBMSRequest = 
                          enableAutoBalanceChargeRequest ?? settings.AutoBalanceChargeFromBMSRequest;

            settings.AutoChargePowerW
                      = chargePowerW ?? settings.AutoChargePowerW;

            return settings;
        }

        /// <summary>Returns a copy of the given settings (or the defaults if none) with the given manufacturer and battery count. Handy for the nested builder syntax.</summary>
        public static BatteryManagerDesiredSettings WithManufacturerSettings(
            this BatteryManagerDesiredSettings settings,
            Manufacturer manufacturer,
            int? batteryCount)
        {
            // When settings is null this returns whatever BatteryManagerDesiredSettings.Default
            // yields, and that object is then mutated below, so the Default member must produce a
            // fresh instance for each call or shared defaults would be changed.
            var target = settings == null ?
                BatteryManagerDesiredSettings.Default
                : new BatteryManagerDesiredSettings(settings);

            // Manufacturer and BatteryCount are always overwritten, even when batteryCount is
            // null, unlike the null-skipping charge builders.
            target.Manufacturer = manufacturer;
            target.BatteryCount = batteryCount;

            return target;
        }
        
        /// <summary>Returns a copy of the given settings (or the defaults if none) with the given interlock values (first) and enablement (second), overwriting. Handy for the nested builder syntax.</summary>
        public static BatteryManagerDesiredSettings WithInterlocks(
           this BatteryManagerDesiredSettings settings,
           Dictionary<string, bool> remoteBatteryInterlocks,
           Dictionary<string, bool> perInterlockEnabled)
        {
            // When settings is null the Default instance is mutated below, so Default must hand
            // back a new object on each call.
            var target = settings == null ?
                BatteryManagerDesiredSettings.Default
                : new BatteryManagerDesiredSettings(settings);

            // The dictionaries are assigned by reference and replace any existing maps entirely,
            // with no merging; passing null clears them.
            target.RemoteBatteryInterlocks = remoteBatteryInterlocks;
            target.PerInterlockEnabled = perInterlockEnabled;

            return target;
        }
    }
}
