/*
 * Base for inverter readers that answer questions through an IInverterBridge, adding a
 * hardware-settings lookup and band overrides that also rename default settings. Subclasses supply
 * the raw defaults and the inverter-specific queries, and GetInverterDefaults passes those raw
 * defaults through OverrideSettings. OverrideBand swaps the band registered on the bridge and
 * records the pair of type names, so only pairs recorded before GetInverterDefaults is called
 * change its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.HardwareConfigurations;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter;

public abstract class InverterReader : IInverterReader
{
    public InverterReader(string configName, IInverterBridge inverterBridge)
    {
        HardwareConfigurationName = configName;
        InverterBridge = inverterBridge ?? throw new ArgumentNullException(nameof(inverterBridge));
    }

    public string HardwareConfigurationName { get; }

    /// <summary>
    /// Looked up by name on every read; a name missing from SupportedHardwareConfigurations.Current
    /// yields the shared unsupported-inverter configuration rather than null.
    /// </summary>
    public virtual HardwareSettings HardwareSettings
    {
        get
        {
            if (SupportedHardwareConfigurations.Current.TryGetValue(HardwareConfigurationName, out var hardware))
                return hardware;

            return SupportedHardwareConfigurations.UnsupportedInverterConfiguration;
        }
    }

    public IInverterBridge InverterBridge { get; }

    /// <summary>
    /// The bridge swap runs first, with T2 registered as readable rather than write-only; the name
    /// pair is then kept so later settings whose section names T1 are rebuilt against T2.
    /// </summary>
    public void OverrideBand<T1, T2>()
        where T1 : DataBackedBand, new()
        where T2 : DataBackedBand, new()
    {
        InverterBridge.OverrideBand<T1, T2>(false);
        terraformSettingsOverrides.Add((typeof(T1).Name, typeof(T2).Name));
    }

    /// <summary>
    /// Holds (replaced band name, replacement band name) pairs in call order; duplicate pairs are
    /// kept.
    /// </summary>
    private List<(string, string)> terraformSettingsOverrides = new List<(string, string)>();

    public List<string> ListSetupBands()
    {
        return InverterBridge.ListSetupBands();
    }

    public List<string> ListBandNames()
    {
        return InverterBridge.ListBandTypes().Select(b => b.Name).ToList();
    }

    public List<Type> ListBandTypes()
    {
        return InverterBridge.ListBandTypes();
    }

    public Dictionary<string, ManagedInverterSettingDesired> GetInverterDefaults() => OverrideSettings(GetRawInverterDefaults());

    /// <summary>
    /// Returns a new dictionary with the same keys; the input dictionary is only read.
    /// </summary>
    private Dictionary<string, ManagedInverterSettingDesired> OverrideSettings(Dictionary<string, ManagedInverterSettingDesired> settings)
    {
        var copy = new Dictionary<string, ManagedInverterSettingDesired>(settings);
        // go through all the keyvalue pairs in settings
        // if the section of a setting name matches an overridden band in terraformSettingsOverrides item1
        // then rebuild the setting with that section replaced by the band from item2, keeping its value.
        foreach (var kvp in settings.Select(kvp => (kvp.Key, kvp.Value)))
        {
            var k = kvp.Key;
            var v = kvp.Value;
            // Each mapping is tested against the original setting v, so when several pairs match
            // the same section the last one in the list decides the entry in copy.
            foreach (var mapping in terraformSettingsOverrides)
            {
                var settingsKey = mapping.Item1;
                var newKey = mapping.Item2;
                if (string.IsNullOrEmpty(settingsKey) || string.IsNullOrEmpty(newKey))
                    continue;
                // The section is the text before the first dot of the setting's name, compared
                // case-sensitively with the invariant culture; e.g. a setting named "BandA.Limit"
                // with pair (BandA, BandB) is rebuilt under its old key as "BandB.Limit", keeping
                // its value and value type and marked Synchronised.
                var indexDot = v.Name.IndexOf('.');
                var sectionName = v.Name.Substring(0, indexDot);
                if (string.Compare(sectionName, settingsKey, StringComparison.InvariantCulture) == 0)
                {
                    // found a matching key
                    // replace the setting
                    copy[k] = ManagedInverterSetting.BuildInverterDefault(v.Name.Replace(settingsKey, newKey), v.Value, v.ValueType, InverterSettingExecutionType.Synchronised);
                }
            }
        }

        return copy;
    }

    public string GetSerialNumber()
    {
        return InverterBridge.GetSerialNumber();
    }

    public string GetModelName()
    {
        return InverterBridge.GetModelName();
    }

    public string GetFirmwareVersionString()
    {
        return InverterBridge.GetFirmwareVersionString();
    }

    /// <summary>
    /// A null result from the bridge is treated as no frames; only frames that are
    /// IDataFrame&lt;DataBackedBand&gt; are converted, and the rest are dropped.
    /// </summary>
    public List<TelemetryFrame> GetLatestFramesAsTelemetry()
    {
        return (InverterBridge.GetAllLatestFrames() ?? Enumerable.Empty<IDataFrame<IBand>>())
               .Where(f => f is IDataFrame<DataBackedBand>)
               .Select(f => f as IDataFrame<DataBackedBand>)
               .AsTelemetry().ToList();
    }

    /// <summary>
    /// Comms count as present when the bridge has at least one frame from the last 15 seconds;
    /// subclasses may override this test.
    /// </summary>
    public virtual bool HasInverterComms()
    {
        var hasComms = InverterBridge.HasRecentFrames(Duration.FromSeconds(15));

        return hasComms;
    }

    /// <summary>
    /// Supplies the settings that GetInverterDefaults renames through the recorded band overrides.
    /// </summary>
    public abstract Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults();
    public abstract bool? IsAnyBackupCircuitActiveVeryRecently();
    public abstract (Duration, Watt)? GetTotalBackupCircuitPower();
    public abstract (Duration, Watt)? GetTotalPVGenerationPower();
    public abstract bool? HasAnyPV();
    public abstract Ampere? GetBatteryCurrentPositiveIsCharging();
    public abstract Volt? GetBatteryVoltageMeasuredByInverter();
    public abstract bool IsOuijaPotentiallyOnBackupCircuit();
    public abstract InverterEnergySources GetPossibleEnergySources();
    public abstract bool CanPossiblyChargeBatteries();

    public abstract bool SupportHighVoltageBatteries();
    public abstract (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData();
    public abstract (bool Ready, string WaitingReason) IsReadyForSettings();
    public abstract decimal? GetGoodwePowerFactorFromRPControlValue();
    public abstract InverterEnvironmentSettings GetInverterEnvironmentSettings();
    public abstract bool HasRequiredBatteryDataLoaded();
    public abstract bool IsGridDisconnected();

    public abstract bool HasGroundFault();
    public abstract TimeSpan? GetBatteryActivePeriod();
    public abstract bool HasKeepBatteryVoltageOn();
    public abstract bool IsBatteryDischarging();
}
