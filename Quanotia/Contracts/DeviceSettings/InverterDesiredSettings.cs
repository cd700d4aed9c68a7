/*
 * Holds the desired configuration of one inverter, which Newtonsoft.Json builds through the
 * attributed constructor and which the With* methods turn into changed copies. Each With* method
 * calls that constructor again, replaces one group of values and passes every other field through
 * by reference. Battery, firmware and relay-check settings are sub-objects, managed and reader
 * settings sit in two string-keyed dictionaries, and the rest are nullable scalars. Equals and
 * GetHashCode cover the same fields in the same order, so the two stay consistent while no
 * property is changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quanotia.Extensions;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;

namespace Quanotia.Contracts.DeviceSettings
{
  /// <summary>
  /// Equality is by value over all fields, not by reference, and is implemented through IEquatable
  /// so that generic collections use the typed Equals below.
  /// </summary>
  public sealed class InverterDesiredSettings : IEquatable<InverterDesiredSettings>
  {
    /// <summary>
    /// These three strings match the JsonProperty names on the generation-limit properties further
    /// down, so renaming one side without the other makes the constant and the serialized name
    /// differ.
    /// </summary>
    public const string GenLimitControlTypeName = "GenLimitControlType";
    public const string GenLimitControlSoftLimVAName = "GenLimitControlSoftLimVA";
    public const string GenLimitControlHardLimVAName = "GenLimitControlHardLimVA";

    /// <summary>
    /// Equal to the JsonProperty name on BatterySettings; the constants for firmware,
    /// managedSettings, arbitraryReaderSettings, workMode and workModePowerW below likewise match
    /// their properties' attributes.
    /// </summary>
    public const string BatterySettingsName = "battery";

    public const string FirmwareSettingsName = "firmware";

    public const string ManagedSettingsName = "managedSettings";

    public const string ArbitraryReaderSettingsName = "arbitraryReaderSettings";

    public const string WorkModeName = "workMode";

    public const string WorkModePowerWName = "workModePowerW";

    /// <summary>
    /// Newtonsoft.Json calls this constructor when deserializing, and every With* method and the
    /// copy constructor also route through it, so any new field must be added here and in all those
    /// call sites.
    /// </summary>
    [JsonConstructor]
    public InverterDesiredSettings(
      BatteryDesiredSettings batterySettings,
      InverterFirmwareDesiredSettings firmwareSettings,
      Dictionary<string, ManagedInverterSettingDesired> managedSettings,
      Dictionary<string, ArbitraryReaderSettingsDesired> arbitraryReaderSettings,
      bool? disableManagedSettings,
      string modelName,
      int? safetyCountry,
      bool? isShadowScanEnabled,
      InverterModeValue? workMode,
      Watt? workModePowerW,
      Watt? siteExportLimitW,
      bool? doesSiteRequireExportLimit,
      GoodWeSiteExportLimitType? siteExportLimitType,
      decimal? powerFactor,
      ushort? backupStartDelay,
      ushort? recoverTimeEE,
      string arbitrarySettingRegister,
      string arbitrarySettingValue,
      string arbitrarySettingToken,
      string arbitrarySettingProtocol,
      bool? disablePowerModeManager,
      bool? disableBMSProcessor,
      Guid? gridProfileId,
      string gridProfileCorrelationId,
      InverterRelayCheckDesiredSettings relayCheckSettings,
      GoodWeSiteGenerationLimitType? genLimitControlType,
      VoltAmps? genLimitControlSoftLimVA,
      VoltAmps? genLimitControlHardLimVA)
    {
      this.BatterySettings = batterySettings;
      this.FirmwareSettings = firmwareSettings;
      // Null dictionaries are replaced with empty ones, so that Equals and GetHashCode can read
      // .Values without a null check; a payload that omits either key therefore yields an empty
      // dictionary, never null.
      this.ManagedSettings = managedSettings ?? new Dictionary<string, ManagedInverterSettingDesired>();
      this.ArbitraryReaderSettings = arbitraryReaderSettings ?? new Dictionary<string, ArbitraryReaderSettingsDesired>();
      this.DisableManagedSettings = disableManagedSettings;
      this.ModelName = modelName;
      this.SafetyCountry = safetyCountry;
      this.IsShadowScanEnabled = isShadowScanEnabled;
      this.WorkMode = workMode;
      this.WorkModePowerW = workModePowerW;
      this.SiteExportLimitW = siteExportLimitW;
      this.DoesSiteRequireExportLimit = doesSiteRequireExportLimit;
      this.SiteExportLimitType = siteExportLimitType;
      this.PowerFactor = powerFactor;
      this.BackupStartDelay = backupStartDelay;
      this.RecoverTimeEE = recoverTimeEE;
      this.ArbitrarySettingRegister = arbitrarySettingRegister;
      this.ArbitrarySettingValue = arbitrarySettingValue;
      this.ArbitrarySettingToken = arbitrarySettingToken;
      this.ArbitrarySettingProtocol = arbitrarySettingProtocol;
      this.DisablePowerModeManager = disablePowerModeManager;
      this.DisableBMSProcessor = disableBMSProcessor;
      this.GridProfileId = gridProfileId;
      this.GridProfileCorrelationId = gridProfileCorrelationId;
      this.RelayCheckSettings = relayCheckSettings;
      this.GenLimitControlType = genLimitControlType;
      this.GenLimitControlSoftLimVA = genLimitControlSoftLimVA;
      this.GenLimitControlHardLimVA = genLimitControlHardLimVA;
    }

    /// <summary>
    /// Builds a copy whose battery settings go through BatteryDesiredSettings' own copy constructor
    /// and whose firmware settings are copied only when present. The two dictionaries and the
    /// relay-check settings are passed as the same references, so changing an entry in the copy's
    /// ManagedSettings also changes the source's.
    /// </summary>
    public InverterDesiredSettings(InverterDesiredSettings b)
      : this(new BatteryDesiredSettings(b.BatterySettings), b.FirmwareSettings == null ? null : new InverterFirmwareDesiredSettings(b.FirmwareSettings), b.ManagedSettings ?? new Dictionary<string, ManagedInverterSettingDesired>(), b.ArbitraryReaderSettings ?? new Dictionary<string, ArbitraryReaderSettingsDesired>(), b.DisableManagedSettings, b.ModelName, b.SafetyCountry, b.IsShadowScanEnabled, b.WorkMode, b.WorkModePowerW, b.SiteExportLimitW, b.DoesSiteRequireExportLimit, b.SiteExportLimitType, b.PowerFactor, b.BackupStartDelay, b.RecoverTimeEE, b.ArbitrarySettingRegister, b.ArbitrarySettingValue, b.ArbitrarySettingToken, b.ArbitrarySettingProtocol, b.DisablePowerModeManager, b.DisableBMSProcessor, b.GridProfileId, b.GridProfileCorrelationId, b.RelayCheckSettings, b.GenLimitControlType, b.GenLimitControlSoftLimVA, b.GenLimitControlHardLimVA)
    {
    }

    /// <summary>
    /// Returns a new instance on every read, so callers may change the result freely. Battery
    /// settings take their own default, both dictionaries become empty through the constructor, and
    /// relay-check settings are an object with all seven values null rather than a null reference.
    /// </summary>
    public static InverterDesiredSettings Default => new InverterDesiredSettings(BatteryDesiredSettings.Default, null, null, null, new bool?(), null, new int?(), new bool?(), new InverterModeValue?(), new Watt?(), new Watt?(), new bool?(), new GoodWeSiteExportLimitType?(), new decimal?(), new ushort?(), new ushort?(), null, null, null, null, new bool?(), new bool?(), new Guid?(), null, new InverterRelayCheckDesiredSettings(new bool?(), new int?(), new int?(), new Volt?(), new TimeSpan?(), new TimeSpan?(), new TimeSpan?()), new GoodWeSiteGenerationLimitType?(), new VoltAmps?(), new VoltAmps?());

    /// <summary>
    /// This contains the settings required to monitor/control the batteries
    /// </summary>
    [JsonProperty("battery")]
    public BatteryDesiredSettings BatterySettings { get; set; }

    [JsonProperty("firmware")]
    public InverterFirmwareDesiredSettings FirmwareSettings { get; set; }

    /// <summary>
    ///  This contains settings requested to be changed arbitrarily
    ///  </summary>
    [JsonProperty("managedSettings")]
    public Dictionary<string, ManagedInverterSettingDesired> ManagedSettings { get; } = new Dictionary<string, ManagedInverterSettingDesired>();

    /// <summary>
    /// Set to an empty dictionary by the constructor when absent, but the public setter can still
    /// replace it later.
    /// </summary>
    [JsonProperty("arbitraryReaderSettings")]
    public Dictionary<string, ArbitraryReaderSettingsDesired> ArbitraryReaderSettings { get; set; }

    /// <summary>
    /// Properties without a JsonProperty attribute are serialized by Newtonsoft.Json under their C#
    /// property names.
    /// </summary>
    public bool? DisableManagedSettings { get; set; }

    public string ModelName { get; set; }

    public int? SafetyCountry { get; set; }

    public bool? IsShadowScanEnabled { get; set; }

    [JsonProperty("workMode")]
    public InverterModeValue? WorkMode { get; set; }

    [JsonProperty("workModePowerW")]
    public Watt? WorkModePowerW { get; set; }

    public Watt? SiteExportLimitW { get; set; }

    public bool? DoesSiteRequireExportLimit { get; set; }

    public GoodWeSiteExportLimitType? SiteExportLimitType { get; set; }

    public decimal? PowerFactor { get; set; }

    public ushort? RecoverTimeEE { get; set; }

    public ushort? BackupStartDelay { get; set; }

    public string ArbitrarySettingRegister { get; set; }

    public string ArbitrarySettingValue { get; set; }

    public string ArbitrarySettingToken { get; set; }

    public string ArbitrarySettingProtocol { get; set; }

    public bool? DisablePowerModeManager { get; set; }

    public bool? DisableBMSProcessor { get; set; }

    public Guid? GridProfileId { get; set; }

    public string GridProfileCorrelationId { get; set; }

    /// <summary>
    /// Serialized as "relayCheck"; unlike the other attributed names, no constant in this class
    /// holds this one.
    /// </summary>
    [JsonProperty("relayCheck")]
    public InverterRelayCheckDesiredSettings RelayCheckSettings { get; set; }

    [JsonProperty("GenLimitControlType")]
    public GoodWeSiteGenerationLimitType? GenLimitControlType { get; set; }

    [JsonProperty("GenLimitControlSoftLimVA")]
    public VoltAmps? GenLimitControlSoftLimVA { get; set; }

    [JsonProperty("GenLimitControlHardLimVA")]
    public VoltAmps? GenLimitControlHardLimVA { get; set; }

    /// <summary>
    /// Returns a copy with only the battery settings replaced; all other fields, including both
    /// dictionaries, are shared with this instance.
    /// </summary>
    public InverterDesiredSettings WithBatterySettings(
      BatteryDesiredSettings batterySettings)
    {
      return new InverterDesiredSettings(batterySettings, this.FirmwareSettings, this.ManagedSettings, this.ArbitraryReaderSettings, this.DisableManagedSettings, this.ModelName, this.SafetyCountry, this.IsShadowScanEnabled, this.WorkMode, this.WorkModePowerW, this.SiteExportLimitW, this.DoesSiteRequireExportLimit, this.SiteExportLimitType, this.PowerFactor, this.BackupStartDelay, this.RecoverTimeEE, this.ArbitrarySettingRegister, this.ArbitrarySettingValue, this.ArbitrarySettingToken, this.ArbitrarySettingProtocol, this.DisablePowerModeManager, this.DisableBMSProcessor, this.GridProfileId, this.GridProfileCorrelationId, this.RelayCheckSettings, this.GenLimitControlType, this.GenLimitControlSoftLimVA, this.GenLimitControlHardLimVA);
    }

    /// <summary>
    /// Mode and power are always replaced together, so calling this with a mode but a null power
    /// clears any previous power value.
    /// </summary>
    public InverterDesiredSettings WithWorkMode(
      InverterModeValue? mode,
      Watt? power)
    {
      return new InverterDesiredSettings(this.BatterySettings, this.FirmwareSettings, this.ManagedSettings, this.ArbitraryReaderSettings, this.DisableManagedSettings, this.ModelName, this.SafetyCountry, this.IsShadowScanEnabled, mode, power, this.SiteExportLimitW, this.DoesSiteRequireExportLimit, this.SiteExportLimitType, this.PowerFactor, this.BackupStartDelay, this.RecoverTimeEE, this.ArbitrarySettingRegister, this.ArbitrarySettingValue, this.ArbitrarySettingToken, this.ArbitrarySettingProtocol, this.DisablePowerModeManager, this.DisableBMSProcessor, this.GridProfileId, this.GridProfileCorrelationId, this.RelayCheckSettings, this.GenLimitControlType, this.GenLimitControlSoftLimVA, this.GenLimitControlHardLimVA);
    }

    /// <summary>
    /// Sets the export limit the older way: the requires-limit flag is derived from whether a limit
    /// was given, and the GoodWe limit type is cleared.
    /// </summary>
    public InverterDesiredSettings WithPreAS4777SiteExportLimit(
      Watt? siteExportLimitW)
    {
      // For example, 5000 W gives SiteExportLimitW 5000, DoesSiteRequireExportLimit true and
      // SiteExportLimitType null; passing null gives a null limit and the flag false.
      return new InverterDesiredSettings(this.BatterySettings, this.FirmwareSettings, this.ManagedSettings, this.ArbitraryReaderSettings, this.DisableManagedSettings, this.ModelName, this.SafetyCountry, this.IsShadowScanEnabled, this.WorkMode, this.WorkModePowerW, siteExportLimitW, new bool?(siteExportLimitW.HasValue), new GoodWeSiteExportLimitType?(), this.PowerFactor, this.BackupStartDelay, this.RecoverTimeEE, this.ArbitrarySettingRegister, this.ArbitrarySettingValue, this.ArbitrarySettingToken, this.ArbitrarySettingProtocol, this.DisablePowerModeManager, this.DisableBMSProcessor, this.GridProfileId, this.GridProfileCorrelationId, this.RelayCheckSettings, this.GenLimitControlType, this.GenLimitControlSoftLimVA, this.GenLimitControlHardLimVA);
    }

    /// <summary>
    /// Sets the export limit together with its GoodWe limit type; this is the counterpart of the
    /// method above.
    /// </summary>
    public InverterDesiredSettings WithGoodWeAS4777SiteExportLimit(
      Watt? siteExportLimitW,
      GoodWeSiteExportLimitType limitType)
    {
      // DoesSiteRequireExportLimit is reset to null here, so after this call only SiteExportLimitW
      // and SiteExportLimitType describe the export limit.
      return new InverterDesiredSettings(this.BatterySettings, this.FirmwareSettings, this.ManagedSettings, this.ArbitraryReaderSettings, this.DisableManagedSettings, this.ModelName, this.SafetyCountry, this.IsShadowScanEnabled, this.WorkMode, this.WorkModePowerW, siteExportLimitW, new bool?(), new GoodWeSiteExportLimitType?(limitType), this.PowerFactor, this.BackupStartDelay, this.RecoverTimeEE, this.ArbitrarySettingRegister, this.ArbitrarySettingValue, this.ArbitrarySettingToken, this.ArbitrarySettingProtocol, this.DisablePowerModeManager, this.DisableBMSProcessor, this.GridProfileId, this.GridProfileCorrelationId, this.RelayCheckSettings, this.GenLimitControlType, this.GenLimitControlSoftLimVA, this.GenLimitControlHardLimVA);
    }

    /// <summary>
    /// Updates one of two generation-limit slots, chosen by limitType, and records that type as the
    /// active control type.
    /// </summary>
    public InverterDesiredSettings WithGoodWeAS4777SiteGenerationLimit(
      VoltAmps? siteGenerationLimitW,
      GoodWeSiteGenerationLimitType limitType)
    {
      // Only the slot that matches limitType is overwritten and the other keeps its value: with
      // soft 3000 VA and hard 5000 VA, a call with 4000 VA and HardLimit gives soft 3000 and hard
      // 4000. Any other limitType value leaves both slots unchanged. DoesSiteRequireExportLimit is
      // also reset to null.
      return new InverterDesiredSettings(this.BatterySettings, this.FirmwareSettings, this.ManagedSettings, this.ArbitraryReaderSettings, this.DisableManagedSettings, this.ModelName, this.SafetyCountry, this.IsShadowScanEnabled, this.WorkMode, this.WorkModePowerW, this.SiteExportLimitW, new bool?(), this.SiteExportLimitType, this.PowerFactor, this.BackupStartDelay, this.RecoverTimeEE, this.ArbitrarySettingRegister, this.ArbitrarySettingValue, this.ArbitrarySettingToken, this.ArbitrarySettingProtocol, this.DisablePowerModeManager, this.DisableBMSProcessor, this.GridProfileId, this.GridProfileCorrelationId, this.RelayCheckSettings, new GoodWeSiteGenerationLimitType?(limitType), limitType == GoodWeSiteGenerationLimitType.SoftLimit ? siteGenerationLimitW : this.GenLimitControlSoftLimVA, limitType == GoodWeSiteGenerationLimitType.HardLimit ? siteGenerationLimitW : this.GenLimitControlHardLimVA);
    }

    /// <summary>
    /// Replaces the grid profile id and its correlation id as a pair; either may be null.
    /// </summary>
    public InverterDesiredSettings WithGridProfileSettings(
      Guid? gridProfileId,
      string gridProfileCorrelationId)
    {
      return new InverterDesiredSettings(this.BatterySettings, this.FirmwareSettings, this.ManagedSettings, this.ArbitraryReaderSettings, this.DisableManagedSettings, this.ModelName, this.SafetyCountry, this.IsShadowScanEnabled, this.WorkMode, this.WorkModePowerW, this.SiteExportLimitW, this.DoesSiteRequireExportLimit, this.SiteExportLimitType, this.PowerFactor, this.BackupStartDelay, this.RecoverTimeEE, this.ArbitrarySettingRegister, this.ArbitrarySettingValue, this.ArbitrarySettingToken, this.ArbitrarySettingProtocol, this.DisablePowerModeManager, this.DisableBMSProcessor, gridProfileId, gridProfileCorrelationId, this.RelayCheckSettings, this.GenLimitControlType, this.GenLimitControlSoftLimVA, this.GenLimitControlHardLimVA);
    }

    public override bool Equals(object obj)
    {
      // The as-cast turns null and objects of any other type into a null argument, which the typed
      // overload rejects.
      return this.Equals(obj as InverterDesiredSettings);
    }

    public bool Equals(InverterDesiredSettings other)
    {
      // The dictionaries are compared by their Values only, in enumeration order: keys are not
      // checked, so {"a": x} equals {"b": x}, and the same entries enumerated in a different order
      // compare unequal.
      if (other != null && EqualityComparer<BatteryDesiredSettings>.Default.Equals(this.BatterySettings, other.BatterySettings) && EqualityComparer<InverterFirmwareDesiredSettings>.Default.Equals(this.FirmwareSettings, other.FirmwareSettings) && this.ManagedSettings.Values.SequenceEqual<ManagedInverterSettingDesired>(other.ManagedSettings.Values) && this.ArbitraryReaderSettings.Values.SequenceEqual<ArbitraryReaderSettingsDesired>(other.ArbitraryReaderSettings.Values))
      {
        // String fields use ordinal value equality, and the lifted == on nullable fields treats
        // two nulls as equal but null and any value as different.
        if (this.DisableManagedSettings == other.DisableManagedSettings && this.ModelName == other.ModelName)
        {
          if (this.SafetyCountry == other.SafetyCountry)
          {
            if (this.IsShadowScanEnabled == other.IsShadowScanEnabled)
            {
              // Watt? values go through the default equality comparer, which compares the inner
              // values when both are present.
              if (this.WorkMode == other.WorkMode && EqualityComparer<Watt?>.Default.Equals(this.WorkModePowerW, other.WorkModePowerW) && EqualityComparer<Watt?>.Default.Equals(this.SiteExportLimitW, other.SiteExportLimitW))
              {
                if (this.DoesSiteRequireExportLimit == other.DoesSiteRequireExportLimit)
                {
                  if (this.SiteExportLimitType == other.SiteExportLimitType)
                  {
                    if (this.PowerFactor == other.PowerFactor)
                    {
                      if (this.RecoverTimeEE == other.RecoverTimeEE)
                      {
                        if (this.BackupStartDelay == other.BackupStartDelay && this.ArbitrarySettingRegister == other.ArbitrarySettingRegister && this.ArbitrarySettingValue == other.ArbitrarySettingValue && this.ArbitrarySettingToken == other.ArbitrarySettingToken && this.ArbitrarySettingProtocol == other.ArbitrarySettingProtocol)
                        {
                          if (this.DisablePowerModeManager == other.DisablePowerModeManager)
                          {
                            if (this.DisableBMSProcessor == other.DisableBMSProcessor)
                            {
                              // RelayCheckSettings is compared with its == operator here, whereas
                              // GetHashCode hashes it through EqualityComparer.Default.
                              if (this.GridProfileId == other.GridProfileId && this.GridProfileCorrelationId == other.GridProfileCorrelationId && this.RelayCheckSettings == other.RelayCheckSettings)
                              {
                                if (this.GenLimitControlType == other.GenLimitControlType)
                                {
                                  if (this.GenLimitControlSoftLimVA == other.GenLimitControlSoftLimVA)
                                  {
                                    // Every preceding check has to pass for execution to reach
                                    // this line, so the result depends only on the last field.
                                    return this.GenLimitControlHardLimVA == other.GenLimitControlHardLimVA;
                                  }
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Reached when other is null or any field group differs.
      return false;
    }

    /// <summary>
    /// Because the hash is computed from settable properties, an instance changed after being
    /// stored in a hashed collection will no longer be found by lookup.
    /// </summary>
    public override int GetHashCode()
    {
      // Starts from a seed, then multiplies by a constant and adds the next field's hash for each
      // field, in the same order that Equals compares them. The unchecked block lets the
      // multiplications wrap on overflow instead of throwing. Null nullable values and null
      // references contribute 0, and each dictionary adds a hash of its Values sequence, so keys
      // do not affect the result, just as they do not affect Equals.
      return unchecked((((((((((((((((((((((((((((593015419 * -1521134295 + EqualityComparer<BatteryDesiredSettings>.Default.GetHashCode(this.BatterySettings)) * -1521134295 + EqualityComparer<InverterFirmwareDesiredSettings>.Default.GetHashCode(this.FirmwareSettings)) * -1521134295 + this.ManagedSettings.Values.GetSequenceHashCode<ManagedInverterSettingDesired>()) * -1521134295 + this.ArbitraryReaderSettings.Values.GetSequenceHashCode<ArbitraryReaderSettingsDesired>()) * -1521134295 + this.DisableManagedSettings.GetHashCode()) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ModelName)) * -1521134295 + this.SafetyCountry.GetHashCode()) * -1521134295 + this.IsShadowScanEnabled.GetHashCode()) * -1521134295 + this.WorkMode.GetHashCode()) * -1521134295 + this.WorkModePowerW.GetHashCode()) * -1521134295 + this.SiteExportLimitW.GetHashCode()) * -1521134295 + this.DoesSiteRequireExportLimit.GetHashCode()) * -1521134295 + this.SiteExportLimitType.GetHashCode()) * -1521134295 + this.PowerFactor.GetHashCode()) * -1521134295 + this.RecoverTimeEE.GetHashCode()) * -1521134295 + this.BackupStartDelay.GetHashCode()) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ArbitrarySettingRegister)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ArbitrarySettingValue)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ArbitrarySettingToken)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ArbitrarySettingProtocol)) * -1521134295 + this.DisablePowerModeManager.GetHashCode()) * -1521134295 + this.DisableBMSProcessor.GetHashCode()) * -1521134295 + EqualityComparer<Guid?>.Default.GetHashCode(this.GridProfileId)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.GridProfileCorrelationId)) * -1521134295 + EqualityComparer<InverterRelayCheckDesiredSettings>.Default.GetHashCode(this.RelayCheckSettings)) * -1521134295 + this.GenLimitControlType.GetHashCode()) * -1521134295 + this.GenLimitControlSoftLimVA.GetHashCode()) * -1521134295 + this.GenLimitControlHardLimVA.GetHashCode());
    }
  }
}
