/*
 * Holds one inverter's reported configuration as a mostly immutable snapshot that Newtonsoft.Json
 * can serialize. One constructor takes every value directly; the other unpacks the site and grid
 * values from an InverterEnvironmentSettings object and leaves two delay values null. Equals and
 * GetHashCode cover the same full set of properties, so the snapshot can serve as a value or a
 * dictionary key. GetDifferences walks a narrower list of properties against an
 * InverterDesiredSettings and returns the differences found, delegating the battery, firmware and
 * relay-check parts to their own comparers.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Snapshot of the settings an inverter reports. Equality covers every property, while
    /// GetDifferences compares only a subset against the desired settings.
    /// </summary>
    public sealed class InverterReportedSettings : IEquatable<InverterReportedSettings>
    {
        /// <summary>
        /// Takes every value directly. This is the only constructor that sets BackupStartDelay and
        /// RecoverTimeEE.
        /// </summary>
        public InverterReportedSettings(BatteryReportedSettings batterySettings,
            InverterFirmwareReportedSettings firmwareSettings,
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
            InverterRelayCheckReportedSettings relayCheckSettings,
            GoodWeSiteGenerationLimitType? genLimitControlType,
            VoltAmps? genLimitControlSoftLimVA,
            VoltAmps? genLimitControlHardLimVA
            )
        {
            // Nothing here is null-checked, but a null batterySettings later makes GetDifferences
            // throw on its first step, so callers that diff the result must pass one.
            this.BatterySettings = batterySettings;

            this.FirmwareSettings = firmwareSettings;

            this.ModelName = modelName;

            this.SafetyCountry = safetyCountry;

            this.IsShadowScanEnabled = isShadowScanEnabled;

            this.WorkMode = workMode;
            this.WorkModePowerW = workModePowerW;

            this.SiteExportLimitW = siteExportLimitW;
            this.DoesSiteRequireExportLimit = doesSiteRequireExportLimit;
            this.SiteExportLimitType = siteExportLimitType;

            this.PowerFactor = powerFactor;

            // Only this constructor can set these two values, so an instance meant to report a
            // backup start delay or recover time must come through here.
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
            // These getter-only properties can be assigned without the this prefix; the result is
            // the same as for the lines above.
            RelayCheckSettings = relayCheckSettings;
            GenLimitControlType = genLimitControlType;
            GenLimitControlSoftLimVA = genLimitControlSoftLimVA;
            GenLimitControlHardLimVA = genLimitControlHardLimVA;
        }
        
        /// <summary>
        /// Unpacks the site and grid values from environmentSettings, which must not be null.
        /// BackupStartDelay and RecoverTimeEE are left null. Each environment value is optional,
        /// and an absent one becomes null here.
        /// </summary>
        public InverterReportedSettings(
            BatteryReportedSettings batterySettings,
            InverterFirmwareReportedSettings firmwareSettings,
            InverterEnvironmentSettings environmentSettings,
            InverterModeValue? workMode,
            Watt? workModePowerW,
            string modelName,
            string arbitrarySettingRegister,
            string arbitrarySettingValue,
            string arbitrarySettingToken,
            string arbitrarySettingProtocol,
            bool? disablePowerModeManager,
            bool? disableBMSProcessor,
            Guid? gridProfileId,
            string gridProfileCorrelationId,
            InverterRelayCheckReportedSettings relayCheckSettings,
            GoodWeSiteGenerationLimitType? genLimitControlType,
            VoltAmps? genLimitControlSoftLimVA,
            VoltAmps? genLimitControlHardLimVA)
        {
            // Battery, firmware, work mode, model name and the remaining values come in as their
            // own parameters; only the site and grid values are read from environmentSettings.
            this.BatterySettings = batterySettings;

            this.FirmwareSettings = firmwareSettings;

            // Casting after the null-conditional keeps the result null when no safety country is
            // reported, rather than throwing.
            this.SafetyCountry = (int?)(environmentSettings.SafetyCountry?.Value);

            // Each environment value is a wrapper read through ?.Value, so a missing wrapper gives
            // null, while a wrapper that exists passes its value through unchanged.
            this.IsShadowScanEnabled = environmentSettings.IsShadowScanEnabled?.Value;

            this.WorkMode = workMode;
            this.WorkModePowerW = workModePowerW;

            // Watt and the enum type are copied as nullables without conversion; only
            // SafetyCountry needs a cast.
            this.SiteExportLimitW = environmentSettings.SiteExportLimitW?.Value;
            this.DoesSiteRequireExportLimit = environmentSettings.DoesSiteRequireExportLimit?.Value;
            this.SiteExportLimitType = environmentSettings.SiteExportLimitType?.Value;

            this.PowerFactor = environmentSettings.PowerFactor?.Value;

            this.ModelName = modelName;

            this.ArbitrarySettingRegister = arbitrarySettingRegister;
            this.ArbitrarySettingValue = arbitrarySettingValue;
            this.ArbitrarySettingToken = arbitrarySettingToken;
            this.ArbitrarySettingProtocol = arbitrarySettingProtocol;

            this.DisablePowerModeManager = disablePowerModeManager;
            this.DisableBMSProcessor = disableBMSProcessor;

            this.GridProfileId = gridProfileId;
            this.GridProfileCorrelationId = gridProfileCorrelationId;
            // Same assignments as in the first constructor, so both paths fill these four
            // properties identically.
            RelayCheckSettings = relayCheckSettings;
            GenLimitControlType = genLimitControlType;
            GenLimitControlSoftLimVA = genLimitControlSoftLimVA;
            GenLimitControlHardLimVA = genLimitControlHardLimVA;
        }


        /// <summary>
        /// An explicit name pins the JSON key, so renaming the C# property leaves serialized data
        /// readable; the properties marked only with [JsonProperty] use the C# name as the key, and
        /// renaming them changes the JSON.
        /// </summary>
        [JsonProperty("battery")]
        public BatteryReportedSettings BatterySettings { get; private set; }

        [JsonProperty("firmware")]
        public InverterFirmwareReportedSettings FirmwareSettings { get; private set; }


        /// <summary>
        /// ModelName and PowerFactor are the only publicly settable properties. Changing either one
        /// changes Equals and GetHashCode, so don't mutate an instance while it sits in a
        /// hash-based collection.
        /// </summary>
        [JsonProperty]
        public string ModelName { get; set; }


        /// <summary>
        /// Both constructors produce int? here; the environment path gets it by casting the wrapped
        /// value.
        /// </summary>
        [JsonProperty]
        public int? SafetyCountry { get; private set; }


        [JsonProperty]
        public bool? IsShadowScanEnabled { get; private set; }


        [JsonProperty("workMode")]
        public InverterModeValue? WorkMode { get; private set; }


        [JsonProperty("workModePowerW")]
        public Watt? WorkModePowerW { get; private set; }


        /// <summary>
        /// Taken part in Equals and GetHashCode, so two snapshots that differ only in the site
        /// export limit are unequal even though GetDifferences reports nothing for it.
        /// </summary>
        [JsonProperty]
        public Watt? SiteExportLimitW { get; private set; }


        [JsonProperty]
        public bool? DoesSiteRequireExportLimit { get; private set; }


        [JsonProperty]
        public GoodWeSiteExportLimitType? SiteExportLimitType { get; private set; }


        [JsonProperty]
        public decimal? PowerFactor { get; set; }


        /// <summary>
        /// Null for every instance built from environment settings, so a desired value compared
        /// against such an instance meets a null reported value.
        /// </summary>
        [JsonProperty]
        public ushort? BackupStartDelay { get; private set; }


        [JsonProperty]
        public ushort? RecoverTimeEE { get; private set; }


        /// <summary>
        /// These four strings are compared with ordinal, case-sensitive string equality in Equals,
        /// for example "A" and "a" are different.
        /// </summary>
        [JsonProperty]
        public string ArbitrarySettingRegister { get; private set; }


        [JsonProperty]
        public string ArbitrarySettingValue { get; private set; }


        [JsonProperty]
        public string ArbitrarySettingToken { get; private set; }


        [JsonProperty]
        public string ArbitrarySettingProtocol { get; private set; }


        [JsonProperty]
        public bool? DisablePowerModeManager { get; private set; }


        [JsonProperty]
        public bool? DisableBMSProcessor { get; private set; }

        // UUID of the grid profile
        [JsonProperty]
        public Guid? GridProfileId { get; private set; }

        // UUID of the latest change in the grid profile
        [JsonProperty]
        public string GridProfileCorrelationId { get; private set; }

        /// <summary>
        /// These four are getter-only, so unlike the private-set properties above they can only be
        /// assigned in a constructor.
        /// </summary>
        [JsonProperty("relayCheck")]
        public InverterRelayCheckReportedSettings RelayCheckSettings { get; }

        /// <summary>
        /// The names given here equal the property names, which keeps the JSON keys fixed if the
        /// properties are renamed.
        /// </summary>
        [JsonProperty("GenLimitControlType")]
        public GoodWeSiteGenerationLimitType? GenLimitControlType { get; }

        [JsonProperty("GenLimitControlSoftLimVA")]
        public VoltAmps? GenLimitControlSoftLimVA { get; }

        [JsonProperty("GenLimitControlHardLimVA")]
        public VoltAmps? GenLimitControlHardLimVA { get; }

        /// <summary>
        /// For null or an object of any other type, as yields null and the typed overload returns
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as InverterReportedSettings);
        }

        /// <summary>
        /// Every property takes part, so a new property must be added here and in GetHashCode
        /// together. Two nulls compare equal.
        /// </summary>
        public bool Equals(InverterReportedSettings other)
        {
            // The class does not overload ==, so this is a reference check against null. The chain
            // stops at the first mismatch; for example, two instances with the same values except
            // BackupStartDelay 30 on one and null on the other are unequal, because a nullable
            // with a value never equals an empty one.
            return other != null &&
                   EqualityComparer<BatteryReportedSettings>.Default.Equals(this.BatterySettings, other.BatterySettings) &&
                   EqualityComparer<InverterFirmwareReportedSettings>.Default.Equals(this.FirmwareSettings, other.FirmwareSettings) &&
                   this.ModelName == other.ModelName &&
                   this.SafetyCountry == other.SafetyCountry &&
                   this.IsShadowScanEnabled == other.IsShadowScanEnabled &&
                   this.WorkMode == other.WorkMode &&
                   EqualityComparer<Watt?>.Default.Equals(this.WorkModePowerW, other.WorkModePowerW) &&
                   EqualityComparer<Watt?>.Default.Equals(this.SiteExportLimitW, other.SiteExportLimitW) &&
                   this.DoesSiteRequireExportLimit == other.DoesSiteRequireExportLimit &&
                   this.SiteExportLimitType == other.SiteExportLimitType &&
                   this.PowerFactor == other.PowerFactor &&
                   this.BackupStartDelay == other.BackupStartDelay &&
                   this.RecoverTimeEE == other.RecoverTimeEE &&
                   this.ArbitrarySettingRegister == other.ArbitrarySettingRegister &&
                   this.ArbitrarySettingValue == other.ArbitrarySettingValue &&
                   this.ArbitrarySettingToken == other.ArbitrarySettingToken &&
                   this.ArbitrarySettingProtocol == other.ArbitrarySettingProtocol &&
                   this.DisablePowerModeManager == other.DisablePowerModeManager &&
                   this.DisableBMSProcessor == other.DisableBMSProcessor &&
                   this.GridProfileId == other.GridProfileId &&
                   this.GridProfileCorrelationId == other.GridProfileCorrelationId &&
                   this.RelayCheckSettings == other.RelayCheckSettings &&
                   this.GenLimitControlType == other.GenLimitControlType &&
                   this.GenLimitControlSoftLimVA == other.GenLimitControlSoftLimVA &&
                   this.GenLimitControlHardLimVA == other.GenLimitControlHardLimVA;
        }

        /// <summary>
        /// Folds in the same properties as Equals, in declaration order. The multiply-add wraps on
        /// overflow in the default unchecked context. Null nullables contribute 0.
        /// </summary>
        public override int GetHashCode()
        {
            // The seed and multiplier only have to stay the same between calls; changing them, or
            // the order of the lines below, changes every hash but keeps it consistent with
            // Equals.
            var hashCode = 593015419;
            // EqualityComparer.Default returns 0 for a null reference, so a missing battery or
            // firmware snapshot does not throw here.
            hashCode = hashCode * -1521134295 + EqualityComparer<BatteryReportedSettings>.Default.GetHashCode(this.BatterySettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<InverterFirmwareReportedSettings>.Default.GetHashCode(this.FirmwareSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ModelName);
            // Nullable value types are hashed directly; an empty one hashes to 0, the same as the
            // comparer path used for the reference types.
            hashCode = hashCode * -1521134295 + this.SafetyCountry.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsShadowScanEnabled.GetHashCode();
            hashCode = hashCode * -1521134295 + this.WorkMode.GetHashCode();
            hashCode = hashCode * -1521134295 + this.WorkModePowerW.GetHashCode();
            hashCode = hashCode * -1521134295 + this.SiteExportLimitW.GetHashCode();
            hashCode = hashCode * -1521134295 + this.DoesSiteRequireExportLimit.GetHashCode();
            hashCode = hashCode * -1521134295 + this.SiteExportLimitType.GetHashCode();
            hashCode = hashCode * -1521134295 + this.PowerFactor.GetHashCode();
            hashCode = hashCode * -1521134295 + this.BackupStartDelay.GetHashCode();
            hashCode = hashCode * -1521134295 + this.RecoverTimeEE.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ArbitrarySettingRegister);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ArbitrarySettingValue);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ArbitrarySettingToken);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ArbitrarySettingProtocol);
            hashCode = hashCode * -1521134295 + this.DisablePowerModeManager.GetHashCode();
            hashCode = hashCode * -1521134295 + this.DisableBMSProcessor.GetHashCode();
            // Going through the comparer gives the same result as calling GetHashCode on the Guid?
            // directly.
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid?>.Default.GetHashCode(this.GridProfileId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.GridProfileCorrelationId);
            hashCode = hashCode * -1521134295 + EqualityComparer<InverterRelayCheckReportedSettings>.Default.GetHashCode(this.RelayCheckSettings);
            hashCode = hashCode * -1521134295 + this.GenLimitControlType.GetHashCode();
            hashCode = hashCode * -1521134295 + this.GenLimitControlSoftLimVA.GetHashCode();
            hashCode = hashCode * -1521134295 + this.GenLimitControlHardLimVA.GetHashCode();
            // Instances equal under Equals always yield the same value, because both methods read
            // exactly the same properties; unequal instances may still collide.
            return hashCode;
        }

        /// <summary>
        /// Arguments are passed desired first, reported second. Both desired and BatterySettings
        /// must be non-null, because both are dereferenced before any other check. ModelName, the
        /// site export limit fields, the arbitrary-setting strings and the grid profile values are
        /// never compared, so they never produce a difference.
        /// </summary>
        internal IEnumerable<ConfigurationDifference>
            GetDifferences(InverterDesiredSettings desired)
        {
            // A new list on every call, returned as IEnumerable; all comparisons run now, so any
            // exception is thrown by this call and not later during enumeration.
            var differences = new List<ConfigurationDifference>();

            // Delegated to the battery instance itself, so a null BatterySettings throws here.
            // Firmware goes through a static method that receives both sides.
            differences.AddRange(this.BatterySettings.GetDifferences(desired.BatterySettings));
            // Being static, this call receives a null FirmwareSettings on either side as an
            // argument instead of failing on a member access here.
            differences.AddRange(InverterFirmwareReportedSettings.GetDifferences(this.FirmwareSettings, desired.FirmwareSettings));
            // Each call passes the property name through nameof, desired value first and reported
            // value second; a rename of the property renames the difference with it.
            ConfigurationDifference.Add(differences, nameof(this.SafetyCountry), desired.SafetyCountry, this.SafetyCountry);
            ConfigurationDifference.Add(differences, nameof(this.IsShadowScanEnabled), desired.IsShadowScanEnabled, this.IsShadowScanEnabled);
            ConfigurationDifference.Add(differences, nameof(this.WorkMode), desired.WorkMode, this.WorkMode);
            ConfigurationDifference.Add(differences, nameof(this.WorkModePowerW), desired.WorkModePowerW, this.WorkModePowerW);
            ConfigurationDifference.Add(differences, nameof(this.PowerFactor), desired.PowerFactor, this.PowerFactor);
            // For an instance built from environment settings the reported side of these two is
            // always null.
            ConfigurationDifference.Add(differences, nameof(this.BackupStartDelay), desired.BackupStartDelay, this.BackupStartDelay);
            ConfigurationDifference.Add(differences, nameof(this.RecoverTimeEE), desired.RecoverTimeEE, this.RecoverTimeEE);
            ConfigurationDifference.Add(differences, nameof(this.DisablePowerModeManager), desired.DisablePowerModeManager, this.DisablePowerModeManager);
            ConfigurationDifference.Add(differences, nameof(this.DisableBMSProcessor), desired.DisableBMSProcessor, this.DisableBMSProcessor);
            // The relay check settings are compared as a whole by SettingsComparer and may add
            // several differences at once.
            differences.AddRange(SettingsComparer.GetDifferences(desired?.RelayCheckSettings, this.RelayCheckSettings));
            // The generation limit values come after the relay check, so their differences follow
            // those in the list built by the AddRange calls.
            ConfigurationDifference.Add(differences, nameof(this.GenLimitControlType), desired.GenLimitControlType, this.GenLimitControlType);
            ConfigurationDifference.Add(differences, nameof(this.GenLimitControlSoftLimVA), desired.GenLimitControlSoftLimVA, this.GenLimitControlSoftLimVA);
            ConfigurationDifference.Add(differences, nameof(this.GenLimitControlHardLimVA), desired.GenLimitControlHardLimVA, this.GenLimitControlHardLimVA);
            // The list holds the battery differences first, then firmware, then the remaining ones
            // in the order of the calls above.
            return differences;
        }
    }
}
