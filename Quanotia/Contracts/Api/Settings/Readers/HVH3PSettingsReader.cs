/*
 * Maps the stored settings of one three-phase inverter family from a DeviceInfoAndSettings object
 * into the API's setting DTOs. Most getters take a source and branch three ways: Intent reads
 * typed fields of the intent object, Reported reads the reported twin, and every other value reads
 * the desired twin. The twin reads go through base class helpers whose bool argument selects
 * desired (true) or reported (false). Static parsers turn stored text and numbers into enums,
 * booleans, GUIDs, manufacturer names and schedule action text, while private helpers build the
 * battery, meter and schedule DTOs for the public getters. Capability flags on the identity card
 * decide which setting groups are advertised, and groups the family lacks throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Contracts.ViewModels;
using Quanotia.HardwareConfigurations;
using Quanotia.Logging;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    /// <summary>
    /// Overrides the SettingsReader getters for this family and declares no instance fields, so
    /// each getter rereads DeviceSettings on every call and reflects whatever that object holds at
    /// the time.
    /// </summary>
    public class HVH3PSettingsReader : SettingsReader
    {
        /// <summary>
        /// Key prefixes for the two battery channels. ReadDualPathBatteryChannelSettings appends
        /// field names to them, so channel 1's minimum SoC is read from
        /// "v2.battery1Manager.MinSOC"; the trailing dot is part of each prefix and must stay.
        /// </summary>
        public const string DualPathBattery1ManagerSection = "v2.battery1Manager.";
        public const string DualPathBattery2ManagerSection = "v2.battery2Manager.";

        /// <summary>
        /// The settings object goes to the base class, which exposes it as DeviceSettings. Most
        /// getters read it through null-conditional chains, but the schedule getters dereference
        /// DeviceSettings.Desired directly and need it non-null.
        /// </summary>
        public HVH3PSettingsReader(DeviceInfoAndSettings deviceSettings) :  base(deviceSettings)
        {
        }

        /// <summary>
        /// Each capability flag is false when the settings, identity card or software version is
        /// missing, so a device with no known software version advertises none of the optional
        /// groups these flags gate.
        /// </summary>
        private bool SupportsACCoupledWithAnotherInverter
        {
            get
            {
                return DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsAcCoupledMode ?? false;
            }
        }

        /// <summary>
        /// Gates SmartRelaySettings and TimeZoneAliasSettings together in
        /// GetSupportedUniveralSettings.
        /// </summary>
        private bool SupportsRelays
        {
            get { return DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsEmsRelaySettings ?? false; }
        }

        /// <summary>
        /// Gates SmartLoadControl; missing version data yields false, the same as an explicit
        /// false.
        /// </summary>
        private bool SupportsSmartLoadControl
        {
            get { return DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsSmartLoadControl ?? false; }
        }

        /// <summary>
        /// Bitmask test that needs every bit of lookingFor set in v. For v = 6 (binary 110),
        /// lookingFor = 2 gives 6 &amp; 2 = 2, so true; lookingFor = 3 gives 6 &amp; 3 = 2, so
        /// false. A null v gives null, and lookingFor = 0 is true for any non-null v.
        /// </summary>
        public static bool? IsSet(int? v, int lookingFor)
        {
            return v == null ? null : (v & lookingFor) == lookingFor;
        }

        /// <summary>
        /// Builds the list in a fixed order: four groups every device gets, then optional groups
        /// gated by software capabilities. A new List is built on each call, so a caller changing
        /// it does not affect later calls.
        /// </summary>
        public override IEnumerable<UniversalSettingId> GetSupportedUniveralSettings(int? version = null)
        {
            var list = new List<UniversalSettingId>
            {
                UniversalSettingId.BatterySettings,
                UniversalSettingId.CtFlip,
                UniversalSettingId.DataTest,
                UniversalSettingId.DualPathBatterySettings,
            };

            if (SupportsACCoupledWithAnotherInverter)
            {
                list.Add(UniversalSettingId.ACCoupled);
            }
            
            // The site export limit and DRED checks default to true when the version chain is
            // missing, the opposite of the three capability properties, so a device with unknown
            // software still lists both groups.
            if (DeviceSettings?.IdentityCard?.SoftwareVersion?.SoftwareSupportsGoodweSiteLimits ?? true)
            {
                list.Add(UniversalSettingId.AS4777_2_GoodWeExportLimit);
            }
            
            if (DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsDred ?? true)
            {
                list.Add(UniversalSettingId.DredSettings);
            }

            // Relay and time zone alias settings are added or left out as a pair under the same
            // flag.
            if (SupportsRelays)
            {
                list.AddRange(new[]
                {
                    UniversalSettingId.SmartRelaySettings,
                    UniversalSettingId.TimeZoneAliasSettings,
                });
            }
            
            if (SupportsSmartLoadControl)
            {
                list.AddRange(new[]
                {
                    UniversalSettingId.SmartLoadControl
                });
            }

            return list;
        }
        
        /// <summary>
        /// Reported and the default arm read the same ShadowScan path and differ only in which twin
        /// they use; the Intent arm passes the intent's boolean through without conversion.
        /// </summary>
        public override ShadowScanSettingsDto GetShadowScanSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var result = source switch
            {
                UniveralSettingSource.Reported => new ShadowScanSettingsDto(IsShadowScanTurnedOn(this.ReadInt(false, HVH3PSettingPaths.ShadowScan))),
                UniveralSettingSource.Intent => new ShadowScanSettingsDto(this.DeviceSettings?.Intent?.EnableShadowScan),
                _ => new ShadowScanSettingsDto(IsShadowScanTurnedOn(this.ReadInt(true, HVH3PSettingPaths.ShadowScan))),
            };

            return result;
        }

        /// <summary>
        /// Only the exact stored value 4097 means on; any other integer, such as 4096 or 0, means
        /// off. A missing setting stays null so callers can tell unset from off.
        /// </summary>
        private bool? IsShadowScanTurnedOn(int? settingValue)
        {
            if (settingValue == null)
            {
                return null;
            }

            return settingValue == 4097;
        }

        /// <summary>
        /// Desired is the default, and any source other than Intent or Reported falls into the
        /// desired arm. The value is passed through as stored, with no clamping or scaling here.
        /// </summary>
        public override PowerFactorSettingsDto GetPowerFactor(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var value = source switch
            {
                UniveralSettingSource.Intent  => this.DeviceSettings?.Intent?.PowerFactorMinus1To1,
                UniveralSettingSource.Reported => ReadDecimal(false, HVH3PSettingPaths.PowerFactorMinus1To1),
                _ => ReadDecimal(true, HVH3PSettingPaths.PowerFactorMinus1To1)
            };

            return new PowerFactorSettingsDto(value);
        }

        /// <summary>
        /// Always works from the desired twin and splits each limit into functional, soft and hard
        /// parts: the functional part carries whichever limit is active, and at most one of soft or
        /// hard is set. Example: a hard export limit of 5000 W gives functional 5000, soft null,
        /// hard 5000.
        /// </summary>
        public override SiteLimits GetSiteLimits()
        {
            GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto siteExportLimitSettings = GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource.Desired);
            GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto siteGenerationLimitSettings = GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource.Desired);

            // Every type except null and NoLimit reads LimitInWatts.Value, so those types need a
            // stored limit for the read to succeed. The type parsed from "Both" and the flexible
            // soft type are treated as soft limits, and an enum value not listed throws
            // NotImplementedException.
            var (functionalSiteExportLimitW, softSiteExportLimitW, hardSiteExportLimitW) = siteExportLimitSettings.LimitType switch
            {
                null => ((int?)null, (int?)null, (int?)null),
                GoodWeSiteExportLimitType.NoLimit => ((int?)null, (int?)null, (int?)null),
                GoodWeSiteExportLimitType.SoftLimit => (siteExportLimitSettings.LimitInWatts.Value, siteExportLimitSettings.LimitInWatts.Value, null ),
                GoodWeSiteExportLimitType.HardLimit => (siteExportLimitSettings.LimitInWatts.Value, null, siteExportLimitSettings.LimitInWatts.Value ),
                GoodWeSiteExportLimitType.GoodWeSpecial => (siteExportLimitSettings.LimitInWatts.Value, siteExportLimitSettings.LimitInWatts.Value, null ),
                GoodWeSiteExportLimitType.FlexibleSoftLimit => (siteExportLimitSettings.LimitInWatts.Value, siteExportLimitSettings.LimitInWatts.Value, null ),
                _ => throw new NotImplementedException($"Unknown GoodWe site export limits value = '{siteExportLimitSettings.LimitType}'") 
            };

            // Generation limits only know no limit, soft and hard; any other enum value throws
            // NotImplementedException. A soft limit of 8000 VA yields functional 8000, soft 8000,
            // hard null.
            var (functionalSiteGenerationLimitVA, softSiteGenerationLimitVA, hardSiteGenerationLimitVA) = siteGenerationLimitSettings.LimitType switch
            {
                null => ((int?)null, (int?)null, (int?)null),
                GoodWeSiteGenerationLimitType.NoLimit => ((int?)null, (int?)null, (int?)null),
                GoodWeSiteGenerationLimitType.SoftLimit => (siteGenerationLimitSettings.LimitInVA.Value, siteGenerationLimitSettings.LimitInVA.Value, null ),
                GoodWeSiteGenerationLimitType.HardLimit => (siteGenerationLimitSettings.LimitInVA.Value, null, siteGenerationLimitSettings.LimitInVA.Value ),
                _ => throw new NotImplementedException($"Unknown GoodWe site limits value = '{siteGenerationLimitSettings.LimitType}'") 
            };

            // Each int? becomes a unit type only when present, so absent parts reach SiteLimits as
            // null rather than zero.
            return new SiteLimits(
                functionalSiteExportLimitW: functionalSiteExportLimitW == null ? null : (Watt)functionalSiteExportLimitW, 
                softSiteExportLimitW: softSiteExportLimitW == null ? null : (Watt)softSiteExportLimitW,  
                hardSiteExportLimitW: hardSiteExportLimitW == null ? null : (Watt)hardSiteExportLimitW, 
                functionalSiteGenerationLimitVA: functionalSiteGenerationLimitVA == null ? null : (VoltAmps)functionalSiteGenerationLimitVA,  
                softSiteGenerationLimitVA: softSiteGenerationLimitVA == null ? null : (VoltAmps)softSiteGenerationLimitVA,  
                hardSiteGenerationLimitVA: hardSiteGenerationLimitVA == null ? null : (VoltAmps)hardSiteGenerationLimitVA);
        }
        
        /// <summary>
        /// Always throws NotSupportedException; this reader offers export limits only through the
        /// limit-type based export getter below and through GetSiteLimits.
        /// </summary>
        public override SiteExportSettingsDto GetSiteExportLimitSettings(UniveralSettingSource source)
        {
            throw new NotSupportedException("GEN3 inverter does not support site export limit of this type");
        }
        
        /// <summary>
        /// These three limit shapes also always throw NotSupportedException for this family,
        /// whatever the source.
        /// </summary>
        public override GetAS4777_2_2020_ExportLimitsSettingsDto GetAS4777SiteExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => throw new NotSupportedException("GEN3 inverter does not support this setting.");
        public override GetAS4777_2_2020_GenerationLimitsSettingsDto GetAS4777GenerationExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => throw new NotSupportedException("GEN3 inverter does not support this setting.");
        public override GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => throw new NotSupportedException("GEN3 inverter does not support this setting.");
        
        /// <summary>
        /// Returns the export limit type together with its allowed range and current value. The
        /// range depends on the type, and the value is read from the soft or hard maximum path that
        /// the type selects.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource source)
        {
            // Text from the twin goes through ParseExportLimitType, so unrecognised text is read
            // as a soft limit; the Intent arm uses the stored enum, which may stay null.
            var siteExportLimitType = source switch
            {
                UniveralSettingSource.Intent => this.DeviceSettings?.Intent?.SiteExportLimitType,
                UniveralSettingSource.Reported => ParseExportLimitType(ReadString(false, HVH3PSettingPaths.ExportLimitType)),
                _ => ParseExportLimitType(ReadString(true, HVH3PSettingPaths.ExportLimitType))
            };
                
            (int min, int max) = GetMinMaxForLimitExport(siteExportLimitType);

            // NoLimit, a null type and any unlisted type have no value path, which leaves the
            // value null; the three soft-like types all share the soft maximum path.
            V2Setting? writePath = siteExportLimitType switch
            {
                GoodWeSiteExportLimitType.NoLimit => null,
                GoodWeSiteExportLimitType.HardLimit => HVH3PSettingPaths.ExportLimitHardMax,
                GoodWeSiteExportLimitType.SoftLimit => HVH3PSettingPaths.ExportLimitSoftMax,
                GoodWeSiteExportLimitType.FlexibleSoftLimit => HVH3PSettingPaths.ExportLimitSoftMax,
                GoodWeSiteExportLimitType.GoodWeSpecial => HVH3PSettingPaths.ExportLimitSoftMax,
                _ => null,
            };

            // For Intent the value comes from the intent's watt field whatever the type, while
            // reported and desired values are read only when a path was chosen, from the twin the
            // source names.
            return source switch
            {
                UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(siteExportLimitType, new MinMaxValueDto(min, max, this.DeviceSettings?.Intent?.SiteExportLimitInWatts)),
                UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(siteExportLimitType, new MinMaxValueDto(min, max, writePath is null ? null : this.ReadInt(false, (V2Setting) writePath))),
                _ => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(siteExportLimitType, new MinMaxValueDto(min, max, writePath is null ? null : this.ReadInt(true, (V2Setting) writePath)))
            };
        }
        
        /// <summary>
        /// Mirrors the export getter for generation limits, with ranges from
        /// GetMinMaxForLimitGeneration and values from the soft or hard generation maximum path.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource source)
        {
            // Unlike the export getter, a missing intent type becomes NoLimit here, so the Intent
            // arm never yields a null type.
            var siteGenerationLimitType = source switch
            {
                UniveralSettingSource.Intent => this.DeviceSettings?.Intent?.SiteGenerationLimitType ?? GoodWeSiteGenerationLimitType.NoLimit,
                UniveralSettingSource.Reported => ParseGenerationLimitType(ReadString(false, HVH3PSettingPaths.GenLimitType)),
                _ => ParseGenerationLimitType(ReadString(true, HVH3PSettingPaths.GenLimitType))
            };
                
            (int min, int max) = GetMinMaxForLimitGeneration(siteGenerationLimitType);

            // Soft and hard limits each have a stored value. No-limit leaves the value null.
            V2Setting? writePath = siteGenerationLimitType switch
            {
                GoodWeSiteGenerationLimitType.SoftLimit => HVH3PSettingPaths.GenLimitSoftMax,
                GoodWeSiteGenerationLimitType.HardLimit => HVH3PSettingPaths.GenLimitHardMax,
                _ => null
            };

            // The Intent arm takes its value from the intent's soft VA limit, converted by AsInt,
            // whether the type is soft, hard or none.
            return source switch
            {
                UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(siteGenerationLimitType, new MinMaxValueDto(min, max, this.DeviceSettings?.Intent?.GenerationSoftLimitVA?.AsInt())),
                UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(siteGenerationLimitType, new MinMaxValueDto(min, max, writePath is null ? null : this.ReadInt(false, (V2Setting) writePath))),
                _ => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(siteGenerationLimitType, new MinMaxValueDto(min, max, writePath is null ? null : this.ReadInt(true, (V2Setting) writePath)))
            };
        }

        /// <summary>
        /// Maps stored limit type text to the enum: null stays null, "Off", "SoftLimit",
        /// "HardLimit" and "Both" have fixed mappings, and any other text, including "" or a
        /// different casing such as "softlimit", becomes SoftLimit. Matching is exact and
        /// case-sensitive.
        /// </summary>
        internal static GoodWeSiteExportLimitType? ParseExportLimitType(string v)
        {
            return v switch
            {
                null => null,
                "Off" => GoodWeSiteExportLimitType.NoLimit,
                "SoftLimit" => GoodWeSiteExportLimitType.SoftLimit,
                "HardLimit" => GoodWeSiteExportLimitType.HardLimit,
                "Both" => GoodWeSiteExportLimitType.GoodWeSpecial, 
                _ => GoodWeSiteExportLimitType.SoftLimit
            };
        }
        
        /// <summary>
        /// For the given export limit type return the Min and Max values for the site export limit
        /// </summary>
        /// <param name="siteExportLimitType"></param>
        /// <returns>A tuple with the min and max values</returns>
        private (int min, int max) GetMinMaxForLimitExport(GoodWeSiteExportLimitType? siteExportLimitType)
        {
            // Only SoftLimit gets the soft range from the product defaults; HardLimit, a null type
            // and every other type, including the flexible type and the one parsed from "Both",
            // get the hard range.
            return siteExportLimitType switch
            {
                GoodWeSiteExportLimitType.HardLimit => (ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt()),
                GoodWeSiteExportLimitType.SoftLimit => (ProductModelDefaults.MinimumSiteExportWatts, ProductModelDefaults.MaximumSiteExportWatts),
                _ => (ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt())
            };
        }
        
        /// <summary>
        /// For the given generation limit type return the Min and Max values for the site generation limit
        /// </summary>
        /// <param name="limitType"></param>
        /// <returns>A tuple with the min and max values</returns>
        private (int min, int max) GetMinMaxForLimitGeneration(GoodWeSiteGenerationLimitType? limitType)
        {
            // HardLimit gets the hard VA range; every other type, null included, gets the soft VA
            // range.
            return limitType switch
            {
                GoodWeSiteGenerationLimitType.HardLimit => (ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt()),
                _ => (ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt()),
            };
        }
        
        /// <summary>
        /// Same rules as ParseExportLimitType but with no "Both" case, so "Both" and any other
        /// unknown non-null text parse as SoftLimit.
        /// </summary>
        internal static GoodWeSiteGenerationLimitType? ParseGenerationLimitType(string v)
        {
            return v switch
            {
                null => null,
                "Off" => GoodWeSiteGenerationLimitType.NoLimit,
                "SoftLimit" => GoodWeSiteGenerationLimitType.SoftLimit,
                "HardLimit" => GoodWeSiteGenerationLimitType.HardLimit,
                _ => GoodWeSiteGenerationLimitType.SoftLimit
            };
        }

        /// <summary>
        /// Reads the grid profile id and correlation id from the intent or from the EMS settings of
        /// the chosen twin; the third DTO argument is always null here.
        /// </summary>
        public override GridProfileSettingsDto GetGridProfileSettings(UniveralSettingSource source)
        {
            return source switch
            {
                UniveralSettingSource.Intent => new GridProfileSettingsDto
                (
                    this.DeviceSettings?.Intent?.GridSafetyProfileId,
                    this.DeviceSettings?.Intent?.GridSafetyProfileCorrelationId, default(int?)
                ),
                UniveralSettingSource.Reported => new GridProfileSettingsDto
                (
                    ParseGridProfileId(this.DeviceSettings?.Reported.SettingsV2?.EmsSettings?.GridProfileId),
                    this.DeviceSettings?.Reported.SettingsV2?.EmsSettings?.GridProfileCorrelationId, default(int?)
                ),
                _ => new GridProfileSettingsDto
                (
                    ParseGridProfileId(this.DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileId),
                    this.DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileCorrelationId, default(int?)
                )
            };
        }

        /// <summary>
        /// A null id yields null, but any non-null text must be a valid GUID: Guid.Parse throws
        /// FormatException on malformed or empty text, and that exception reaches the caller of
        /// GetGridProfileSettings.
        /// </summary>
        internal static Guid? ParseGridProfileId(string gridProfileId)
            => gridProfileId is null ? new Guid?() : Guid.Parse(gridProfileId);

        /// <summary>
        /// The SoC bounds come from the device's explicit settings when set and from product
        /// defaults otherwise, chosen bound by bound, so one explicit bound can sit next to three
        /// defaults. The same bounds feed the Intent arm and ReadBatterySettings.
        /// </summary>
        public override BatterySettingsDto GetBatterySettings(UniveralSettingSource source)
        {
            (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes = (this.DeviceSettings?.ExplicitSettings?.MinOnGridSoC0to100 ?? ProductModelDefaults.MinOnGridSoCLimit, 
                this.DeviceSettings?.ExplicitSettings?.MaxOnGridSoC0to100 ?? ProductModelDefaults.MaxOnGridSoCLimit, 
                this.DeviceSettings?.ExplicitSettings?.MinOffGridSoC0to100 ?? ProductModelDefaults.MinOffGridSoCLimit,
                this.DeviceSettings?.ExplicitSettings?.MaxOffGridSoC0to100 ?? ProductModelDefaults.MaxOffGridSoCLimit);

            // Intent has no charge voltage, so that slot is null. Reported and Desired read the
            // twin, and a source outside the three named values throws InvalidOperationException
            // instead of falling back to desired.
            return source switch
            {
                UniveralSettingSource.Intent => new BatterySettingsDto(
                    this.DeviceSettings?.Intent?.BatteryManufacturer,
                    new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount, 
                        ProductModelDefaults.MaximumBatteryCount, this.DeviceSettings?.Intent?.BatteryCount),
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxChargeCurrentAmpere, this.DeviceSettings?.Intent?.BatteryMaxChargeCurrent),
                    null, //This was read only in V1
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, this.DeviceSettings?.Intent?.BatteryMaxDischargeCurrent),
                    new MinMaxValueDto(
                        minMaxes.MinOnGridSoC0to100,
                        minMaxes.MaxOnGridSoC0to100,
                        this.DeviceSettings?.Intent?.BatteryMinSoc),
                    new MinMaxValueDto(
                        minMaxes.MinOffGridSoC0to100,
                        minMaxes.MaxOffGridSoC0to100,
                        this.DeviceSettings?.Intent?.BatteryMinOffgridSoc),
                    default,
                    null),
                UniveralSettingSource.Reported => ReadBatterySettings(false, minMaxes),
                UniveralSettingSource.Desired =>  ReadBatterySettings(true, minMaxes),
                _ => throw new InvalidOperationException()
            };
        }

        /// <summary>
        /// Reads one battery's settings from the inverter paths of the chosen twin and wraps each
        /// numeric value with its allowed range. Values missing from the twin stay null, except the
        /// battery count, which BatteryCount turns into 0.
        /// </summary>
        private BatterySettingsDto ReadBatterySettings(bool isDesired, (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes)
        {
            // The twin stores SoC as a fraction from 0 to 1, while the DTO carries whole percent.
            int percentMultiplier = 100;
            var battery_manufacturer = ToManufacturer(this.ReadString(isDesired, HVH3PSettingPaths.BatteryProtocol));
            var battery_count = new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount,
                        ProductModelDefaults.MaximumBatteryCount, BatteryCount(isDesired, minMaxes));
            var max_charge_current = new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxChargeCurrentAmpere, this.ReadInt(isDesired, HVH3PSettingPaths.BatteryMaxChargeCurrent));
            var max_charge_voltage = this.ReadDecimal(isDesired, HVH3PSettingPaths.BatteryMaxChargeVoltage);
            var max_discharge_current = new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, this.ReadInt(isDesired, HVH3PSettingPaths.BatteryMaxDischargeCurrent));
            // The cast truncates after scaling: a stored 0.155 becomes 15.5 and then 15, and 0.999
            // becomes 99, never rounding up.
            var batteryMinSoc0To100 = new MinMaxValueDto(
                minMaxes.MinOnGridSoC0to100,
                minMaxes.MaxOnGridSoC0to100,
                ReadDecimal(isDesired, HVH3PSettingPaths.BatteryMinSoc0to1)?.Map(x=> (int)(x*percentMultiplier)));
            var batteryMinOfGridSoc0To100 = new MinMaxValueDto(
                minMaxes.MinOffGridSoC0to100,
                minMaxes.MaxOffGridSoC0to100,
                ReadDecimal(isDesired, HVH3PSettingPaths.BatteryMinOffgridSoc0to1)?.Map(x=> (int)(x*percentMultiplier)));

            return new BatterySettingsDto(battery_manufacturer,
                battery_count,
                max_charge_current,
                max_charge_voltage,
                max_discharge_current,
                batteryMinSoc0To100,
                batteryMinOfGridSoc0To100,
                default,
                null);
        }

        /// <summary>
        /// Returns 0 when no path holds a count, so callers cannot tell a missing count from zero
        /// batteries.
        /// </summary>
        private int BatteryCount(bool isDesired, (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes)
        {
            // Desired reads only the inverter count path; the reported side, below, first tries
            // "settings/v2/batteryStack/batteryCount" and then falls back to the inverter path.
            if (isDesired)
            {
                return this.ReadInt(isDesired, HVH3PSettingPaths.BatteryCount) ?? 0;
            }

            // We don't have access to the batteryStack synced setting write path within the inverter
            // but the proper setting can be read using the settings/v2/batteryStack/batteryCount path 
            // which the LCP is able to see.
            // Fallback to reading the old inverter path if the new path is not availabel

            return ReadIntByPath(isDesired, "settings/v2/batteryStack/batteryCount") ?? this.ReadInt(isDesired, HVH3PSettingPaths.BatteryCount) ?? 0;
        }
        
        /// <summary>
        /// Channel form of BatteryCount: reads the prefix plus "BatteryCount", for example
        /// "v2.battery2Manager.BatteryCount"; on the reported side it falls back to the
        /// single-battery inverter count, then to 0.
        /// </summary>
        private int DualPathBatteryCount(string basePath, bool isDesired, (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes)
        {
            if (isDesired)
            {
                return SettingsReader.ReadIntByPath(this.DeviceSettings, isDesired, basePath + "BatteryCount") ?? 0;
            }

            return ReadIntByPath(isDesired, basePath + "BatteryCount") ?? this.ReadInt(isDesired, HVH3PSettingPaths.BatteryCount) ?? 0;
        }
        
        /// <summary>
        /// Builds one channel's BatterySettingsDto from keys formed by appending field names to the
        /// channel prefix, with the same ranges and percent scaling as ReadBatterySettings; charge
        /// and discharge values come from the override keys.
        /// </summary>
        private BatterySettingsDto ReadDualPathBatteryChannelSettings(bool isDesired, string basePath, (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes)
        {
            int percentMultiplier = 100;
             // The protocol text maps to a manufacturer name through ToManufacturer, so a missing
             // protocol yields "None".
             var battery_manufacturer = ToManufacturer(SettingsReader.ReadStringByPath(this.DeviceSettings, isDesired, basePath + "Protocol"));
            var battery_count = new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount,
                        ProductModelDefaults.MaximumBatteryCount, DualPathBatteryCount(basePath, isDesired, minMaxes));
            var max_charge_current = new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere,
                ProductModelDefaults.MaximumMaxChargeCurrentAmpere, SettingsReader.ReadIntByPath(this.DeviceSettings, isDesired, basePath + "MaxChargeCurrentLimitOverride"));
            var max_charge_voltage = SettingsReader.ReadDecimalByPath(this.DeviceSettings, isDesired, basePath + "MaxChargeVoltageLimitOverride");
            var max_discharge_current = new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere,
                ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, SettingsReader.ReadIntByPath(this.DeviceSettings, isDesired, basePath + "MaxDischargeCurrentLimitOverride"));
            var batteryMinSoc0To100 = new MinMaxValueDto(
                minMaxes.MinOnGridSoC0to100,
                minMaxes.MaxOnGridSoC0to100,
                SettingsReader.ReadDecimalByPath(this.DeviceSettings, isDesired, basePath + "MinSOC")?.Map(x=> (int)(x*percentMultiplier)));
            var batteryMinOfGridSoc0To100 = new MinMaxValueDto(
                minMaxes.MinOffGridSoC0to100,
                minMaxes.MaxOffGridSoC0to100,
                SettingsReader.ReadDecimalByPath(this.DeviceSettings, isDesired, basePath + "MinSOCOffgrid")?.Map(x=> (int)(x*percentMultiplier)));

            return new BatterySettingsDto(battery_manufacturer,
                battery_count,
                max_charge_current,
                max_charge_voltage,
                max_discharge_current,
                batteryMinSoc0To100,
                batteryMinOfGridSoc0To100,
                default,
                null);
        }

        /// <summary>
        /// Returns null for Intent. Otherwise the BatteryChannel setting selects the layout: null
        /// or 0 gives one placeholder channel, 1 gives channel 1 only, and any value above 1 gives
        /// channels 1 and 2 in that order.
        /// </summary>
        public override DualPathBatterySettingsDto GetDualPathBatterySettings(UniveralSettingSource source)
        {
            if (source is UniveralSettingSource.Intent)
            {
                return null;
            }

            // Stays 0 on every path through this method.
            int activeChannelIndex = 0;

            var batteryInfoCount = 1;
            // Only the one hardware model compared here reports two battery info slots; every
            // other model reports one.
            if (ProductModelDefaults.HardwareModel == HardwareModel.RED_H3_T30HV)
            {
                batteryInfoCount = 2;
            }

            var channelList = new List<BatterySettingsDto>();

            bool isDesired = source == UniveralSettingSource.Desired;

            (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes = (this.DeviceSettings?.ExplicitSettings?.MinOnGridSoC0to100 ?? ProductModelDefaults.MinOnGridSoCLimit, 
                this.DeviceSettings?.ExplicitSettings?.MaxOnGridSoC0to100 ?? ProductModelDefaults.MaxOnGridSoCLimit, 
                this.DeviceSettings?.ExplicitSettings?.MinOffGridSoC0to100 ?? ProductModelDefaults.MinOffGridSoCLimit,
                this.DeviceSettings?.ExplicitSettings?.MaxOffGridSoC0to100 ?? ProductModelDefaults.MaxOffGridSoCLimit);

            // The channel setting is always read from the desired twin, whatever source was asked
            // for; only the per-channel values follow the source through isDesired.
            var settingValue = ReadInt(true, HVH3PSettingPaths.BatteryChannel);

            // The placeholder keeps the ranges but leaves every value null, and the raw null or 0
            // is passed back as the channel value.
            if (settingValue == null || settingValue == 0)
            {
                // Setting was null because Firmware hasn't reported it back down yet or 
                // Setting was zero because the firmware is simply defaulting to zero meaning we have a non-dual-path setup

                // Create non-dual path setting dto
                var dto = new BatterySettingsDto(
                    null,
                    new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount,
                        ProductModelDefaults.MaximumBatteryCount, null),
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxChargeCurrentAmpere, null),
                    null, //This was read only in V1
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, null),
                    new MinMaxValueDto(
                        minMaxes.MinOnGridSoC0to100,
                        minMaxes.MaxOnGridSoC0to100,
                        null),
                    new MinMaxValueDto(
                        minMaxes.MinOffGridSoC0to100,
                        minMaxes.MaxOffGridSoC0to100,
                        null),
                    null);
                
                channelList.Add(dto);
                
                // Defaults to Auto
                return new DualPathBatterySettingsDto(channelList, settingValue, activeChannelIndex, batteryInfoCount);
            }
            
            // Single channel: only the battery 1 manager section is read.
            if (settingValue == 1)
            {
                BatterySettingsDto dto = this.ReadDualPathBatteryChannelSettings(isDesired, DualPathBattery1ManagerSection, minMaxes);
                channelList.Add(dto);
            }
            else if (settingValue > 1)
            {
                // Primary is added before secondary, so list index 0 is channel 1 and index 1 is
                // channel 2.
                BatterySettingsDto primaryBatteryDto = this.ReadDualPathBatteryChannelSettings(isDesired, DualPathBattery1ManagerSection, minMaxes);
                BatterySettingsDto secondaryBatteryDto = this.ReadDualPathBatteryChannelSettings(isDesired, DualPathBattery2ManagerSection, minMaxes);
                channelList.Add(primaryBatteryDto);
                channelList.Add(secondaryBatteryDto);
            }

            // A negative channel value matches none of the branches above, so it returns an empty
            // channel list together with that value.
            return new DualPathBatterySettingsDto(channelList, settingValue, activeChannelIndex, batteryInfoCount);
        }

        /// <summary>
        /// Matching ignores case through ToLower: "NONE" and "none" give "None", "HVModbus" gives
        /// the second name, and any other non-empty protocol gives the third name; null or empty
        /// text also gives "None".
        /// </summary>
        public static string ToManufacturer(string protocol)
        {
            if (string.IsNullOrEmpty(protocol))
            {
                return "None";
            }

            if (protocol?.ToLower() == "none")
            {
                return "None";
            }

            if (protocol?.ToLower() == "hvmodbus")
            {
                return "GAOTAI";
            }

            return "Pylon";
        }
        /// <summary>
        /// Works the other way, returning the protocol text and coordination mode to store. Null
        /// gives no coordination mode at all, None gives protocol "None" with "Parallel", one named
        /// manufacturer maps to "HvModbus", and every other value maps to the last protocol.
        /// </summary>
        public static (string batteryProtocol, string coordinationMode) FromManufacturer(Manufacturer? manufacturer)
        {
            if (manufacturer == null )
            {
                return ("None", null);
            }

            if (manufacturer.Value == Manufacturer.None)
            {
                return ("None", "Parallel");
            }

            if (manufacturer.Value == Manufacturer.Quanotia)
            {
                return ("HvModbus", "Parallel");
            }

            return ("PylonUS", "Parallel");
        }
        
        /// <summary>
        /// Reported and the default arm read the same on/off path from different twins; Intent
        /// passes its boolean through unchanged.
        /// </summary>
        public override ACCoupledSettingsDto GetACCoupledSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var value = source switch
            {
                UniveralSettingSource.Reported => new ACCoupledSettingsDto(this.ReadBool(false, HVH3PSettingPaths.ACCoupledOnOff)),
                UniveralSettingSource.Intent => new ACCoupledSettingsDto(this.DeviceSettings?.Intent?.EnableACCoupledMode),
                _ => new ACCoupledSettingsDto(this.ReadBool(true, HVH3PSettingPaths.ACCoupledOnOff)),
            };

            return value;
        }

        /// <summary>
        /// The twin arms always return a one-element list for relay 1, named "Relay 1" when no name
        /// is stored; the Intent arm returns the intent's list as it is, which may be null.
        /// </summary>
        public override List<RelaySettingsDto> GetRelaySettings(UniveralSettingSource source)
        {
            var relays = source switch
            {
                UniveralSettingSource.Intent => this.DeviceSettings?.Intent?.RelaySettings,
                UniveralSettingSource.Reported => new List<RelaySettingsDto>
                {
                    new RelaySettingsDto(
                        this.DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.Relay1Name ?? "Relay 1",
                        this.DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.Relay1Installed,
                        ParseRelayActive(this.DeviceSettings?.Reported?.SettingsV2?.InverterSettings.TryGetStringValue("Relay1Active")))
                },
                _ => new List<RelaySettingsDto>
                {
                    new RelaySettingsDto(
                        this.DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.Relay1Name ?? "Relay 1",
                        this.DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.Relay1Installed,
                        ParseRelayActive(this.DeviceSettings?.Desired?.SettingsV2?.InverterSettings.TryGetStringValue("Relay1Active")))
                }
            };

            return relays;
        }

        /// <summary>
        /// Any positive integer text means active: "1" or "2" give true, "0" or "-1" give false,
        /// and null or non-numeric text gives null.
        /// </summary>
        internal static bool? ParseRelayActive(string value)
            => int.TryParse(value, out int i)
                ? i > 0
                : new bool?();

        /// <summary>
        /// The reported and desired arms fill different sets of DTO fields: only the desired arm
        /// supplies name, installed, load type and the trigger power range from the product
        /// defaults, while the reported arm casts both triggers to int?.
        /// </summary>
        public override SmartRelaySettingsDto GetSmartRelaySettings(UniveralSettingSource source)
        {
            var smartRelaySettings = source switch
            {
                UniveralSettingSource.Intent => this.DeviceSettings?.Intent?.SmartRelaySettings,
                UniveralSettingSource.Reported =>  new SmartRelaySettingsDto(
                    mode: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Mode, 
                    enabled: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Enabled,
                    source: ParseSmartRelaySource((int?)this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Source),
                    onTrigger: (int?)this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnTrigger,
                    onDelay: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnDelay,
                    offTrigger: (int?)this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffTrigger,
                    offDelay: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffDelay,
                    minRunTime: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinRunTime,
                    minOffTime: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinOffTime,
                    dailyRunTimeTarget: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
                    dailyRunTimeCompletionTime: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                    dailyRunTimeUseExcessPower: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                    relayActiveHigh: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
                    timeZoneAlias: this.DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias
                ),
                _ => new SmartRelaySettingsDto(
                    name: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Name, 
                    installed: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Installed,
                    loadType: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.LoadType,
                    mode: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Mode,
                    enabled: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Enabled,
                    source: ParseSmartRelaySource((int?)this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Source),
                    onTrigger: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnTrigger,
                    onDelay: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnDelay,
                    offTrigger: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffTrigger,
                    offDelay: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffDelay,
                    minRunTime: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinRunTime,
                    minOffTime: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinOffTime,
                    dailyRunTimeTarget: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
                    dailyRunTimeCompletionTime: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                    dailyRunTimeUseExcessPower: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                    relayActiveHigh: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
                    timeZoneAlias: this.DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias,
                    minTriggerPowerW: ProductModelDefaults.MinSmartLoadControlTriggerPowerW.AsInt(),
                    maxTriggerPowerW: ProductModelDefaults.MaxSmartLoadControlTriggerPowerW.AsInt()
                )
            };

            return smartRelaySettings;
        }

        /// <summary>
        /// The number is written as invariant-culture text and parsed by Enum.TryParse, which
        /// accepts any integer text, so a number with no matching member still comes back as an
        /// enum value rather than null; only a null input gives null.
        /// </summary>
        internal static SmartRelaySource? ParseSmartRelaySource(int? input)
            => input is not null && Enum.TryParse(input.Value.ToString(CultureInfo.InvariantCulture), out SmartRelaySource v)
                ? v
                : new SmartRelaySource?();
        
        /// <summary>
        /// Intent returns the intent's DTO as stored; the twin arms wrap the chosen twin's settings
        /// in a new DTO.
        /// </summary>
        public override TimeZoneAliasSettingsDto GetTimeZoneAliasSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            TimeZoneAliasSettingsDto tzSettings = source switch
            {
                UniveralSettingSource.Intent => this.DeviceSettings?.Intent?.TimeZoneAliasSettings,
                UniveralSettingSource.Reported => ReadTimeZoneAliasSettings(false),
                _ => ReadTimeZoneAliasSettings(true)
            };

            return tzSettings;
        }

        /// <summary>
        /// A missing twin or section gives a DTO built from null rather than a null DTO.
        /// </summary>
        private TimeZoneAliasSettingsDto ReadTimeZoneAliasSettings(bool desired) => new(
            desired
            ? this.DeviceSettings?.Desired?.SettingsV2?.TimeZoneAliasSettings
            : this.DeviceSettings?.Reported?.SettingsV2?.TimeZoneAliasSettings);


        /// <summary>
        /// Intent has no meter layout, so the meters part is null and only the two flip flags are
        /// returned.
        /// </summary>
        public override CtFlipStatusDto GetCtFlipSettings(UniveralSettingSource source)
        {
            if (source == UniveralSettingSource.Intent)
            {
                return new CtFlipStatusDto(
                    this.DeviceSettings?.Intent?.IsCt1Flipped,
                    this.DeviceSettings?.Intent?.IsCt2Flipped,
                    null);
            }
            
            // Both flips come from one integer read at the CT flip path and decoded by
            // CtFlipStatusEncoder; a missing value reaches the decoder as null.
            var flips = source switch
            {
                UniveralSettingSource.Reported => CtFlipStatusEncoder.DecodeThreeCtNeutral(this.ReadIntByPath(false, HVH3PSettingPaths.CtFlipSettingPath)),
                _ => CtFlipStatusEncoder.DecodeThreeCtNeutral(this.ReadIntByPath(true, HVH3PSettingPaths.CtFlipSettingPath))
            };
            
            var meters = this.ReadMeters(source, flips);
            
            return new CtFlipStatusDto(
                flips.IsCt1Flipped,
                flips.IsCt2Flipped,
                meters);
        }

        /// <summary>
        /// Builds one main meter holding CT 1 and CT 2: the grid reference CT gets the Grid role,
        /// and the other CT is ThirdParty when AC coupling is on and None otherwise.
        /// GetCtFlipSettings calls it only after Intent is handled, which matters because
        /// GetGridReferenceCt throws for Intent.
        /// </summary>
        private MetersDto ReadMeters(UniveralSettingSource source, CtFlipStatusEncoder.CtFlipThreeCtNeutralDecoded flips)
        {
            // AC coupling is always taken from the desired twin, even when the meter layout is
            // built for the reported source; a missing value counts as off.
            var isAcCoupled = GetACCoupledSettings(UniveralSettingSource.Desired).IsACCoupledEnabled ?? false;
            // A missing grid reference CT defaults to 1.
            var gridReferenceCt = new int?(GetGridReferenceCt(source) ?? 1);
            
            var meterCts = new List<CtDto>();

            MetersDto metersDto;
            if (gridReferenceCt == 1)
            {
                meterCts.Add(new CtDto(1, CtRole.Grid, flips.IsCt1Flipped));
                var role = isAcCoupled ? CtRole.ThirdParty : CtRole.None;
                meterCts.Add(new CtDto(2, role, flips.IsCt2Flipped));
            }
            else if (gridReferenceCt == 2)
            {
                meterCts.Add(new CtDto(2, CtRole.Grid, flips.IsCt2Flipped));
                var role = isAcCoupled ? CtRole.ThirdParty : CtRole.None;
                meterCts.Add(new CtDto(1, role, flips.IsCt1Flipped));
            }
            else
            {
                // Any stored reference other than 1 or 2, such as 0 or 3, throws, and
                // GetCtFlipSettings passes the exception on to its caller.
                throw new Exception("Unrecognised Grid Reference Ct number");
            }
            
            // Sorting by CT number puts CT 1 first even when CT 2 is the grid reference, so
            // position does not show which CT is the grid one; the roles do.
            metersDto = new MetersDto(meters: new MeterDto[]
            {
                new MeterDto(MeterRole.Main, meterCts.OrderBy(ct => ct.CtNumber).ToArray())
            });
            return metersDto;
        }

        /// <summary>
        /// Compares each expected grid safety setting with the desired twin's inverter settings and
        /// returns one message per mismatch, missing setting or failure. An empty result means
        /// everything matched, and an empty input gives an empty result.
        /// </summary>
        public override IEnumerable<string> GetGridSafetyDifferences(IEnumerable<ManagedInverterSetting> expectedSettings)
        {
            List<string> differences = new List<string>();

            foreach (var expected in expectedSettings)
            {
                try
                {
                    // The lookup is by exact setting name, and actual values are compared through
                    // their ToString text against the expected string.
                    if (this.DeviceSettings.Desired.SettingsV2.InverterSettings.TryGetValue(expected.Name, out object actual))
                    {
                        if (expected.ValueType == InverterSettingValueType.TimeSpan)
                        {
                            // Inverter reports in seconds but the profiles store them in timespan hh:mm:ss format
                            string actualAsSeconds = actual.ToString();
                            // Expected time spans use the hh:mm:ss form while the twin holds
                            // seconds: "00:05:00" gives TotalSeconds 300, formatted as "300" and
                            // compared as text with the twin value's text.
                            string expectedAsSeconds = TimeSpan.Parse(expected.Value, CultureInfo.InvariantCulture).TotalSeconds.ToString(CultureInfo.InvariantCulture);

                            if (actualAsSeconds != expectedAsSeconds)
                            {
                                differences.Add($"Setting '{expected.Name}' ({expected.ValueType}) exists but with a different value " +
                                $"(Expected:{expectedAsSeconds} (TimeSpan = {expected.Value}), Actual: {actualAsSeconds})");
                            }
                        }
                        else if (actual.ToString() != expected.Value)
                        {
                            // Non-time values compare by text, so 1 and "1.0" differ, and letter
                            // case matters.
                            differences.Add($"Setting '{expected.Name}' ({expected.ValueType}) exists but with a different value " +
                                $"(Expected:{expected.Value}, Actual:{actual})");
                        }
                    }
                    else
                    {
                        differences.Add($"Setting'{expected.Name}' does not existing in Desired.Settings.V2.");
                    }
                }
                catch (Exception e)
                {
                    // Any exception for one setting, such as an unparsable time span or a null
                    // link in the desired twin, becomes a message for that setting, and the loop
                    // goes on with the next one.
                    differences.Add($"Setting'{expected.Name}' ({expected.ValueType}) has invalid value and could be be cast to string.  {e.Message}");
                }
            }

            return differences;
        }
        
        /// <summary>
        /// Returns the desired version number the reported twin says it corresponds to, or null
        /// when any link is missing.
        /// </summary>
        public override long? GetVersionOfCorrespondingDesiredFromReported()
        {
            return this.DeviceSettings?.Reported?.SettingsV2?.CorrespondingDesired;
        }
        
        /// <summary>
        /// Intent passes the subscription flag through; the twin arms read it through
        /// ReadDredSettings.
        /// </summary>
        public override bool? GetDredSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var dredSubscribed = source switch
            {
                UniveralSettingSource.Intent => this.DeviceSettings?.Intent?.DredSubscribed,
                UniveralSettingSource.Reported => ReadDredSettings(false),
                _ => ReadDredSettings(true),
            };

            return dredSubscribed;
        }

        private bool? ReadDredSettings(bool desired)
        {
            // The path comes from EH1PSettingPaths rather than HVH3PSettingPaths. Only 1 counts as
            // subscribed, any other number as not, and a missing value stays null.
            var value = this.ReadInt(desired, EH1PSettingPaths.DredSubscribed);

            return value == null
                ? null
                : value == 1;
        }

        /// <summary>
        /// Returns a fixed DTO, check flag false and status 0, whatever the source.
        /// </summary>
        public override MeterTestSettingsDto GetMeterTestSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return new MeterTestSettingsDto(meterConnectCheckFlag: false, meterConnectStatus: 0);
        }

        /// <summary>
        /// Which CT is the reference one either 1 or 2
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public int? GetGridReferenceCt(UniveralSettingSource source)
        {
            // Intent throws; reported and desired read the reference CT number, which ReadMeters
            // accepts only as 1, 2 or missing.
            return source switch
            {
                UniveralSettingSource.Intent => throw new NotSupportedException("Grid reference ct not available from intent at this time."),
                UniveralSettingSource.Reported => ReadIntByPath(false, HVH3PSettingPaths.GridReferenceCTSettingPath),
                _ => ReadIntByPath(true, HVH3PSettingPaths.GridReferenceCTSettingPath),
            };
        }
        
        /// <summary>
        /// Always true for this family, independent of any setting.
        /// </summary>
        public override bool IsBatteryMismatchProtectionEnabled()
        {
            return true;
        }
        
        /// <summary>
        /// Null, empty or non-numeric text gives null rather than 0.
        /// </summary>
        private static int? ToInt(string s)
        {
            return int.TryParse(s, out var v) ? new int?(v) : null;
        }

        /// <summary>
        /// Reads the ramp value from the reported twin as whole seconds: "60" gives a one-minute
        /// TimeSpan, and non-integer text such as "1.5" gives null.
        /// </summary>
        public override TimeSpan? GetPowerRampRateLimit()
        {
            var ramp = ToInt(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("PowerRampGenerate_WgraPos"));
            return ramp == null ? null : TimeSpan.FromSeconds(ramp.Value);
        }

        /// <summary>
        /// Builds the portal view of the desired inverter mode and schedules, and needs
        /// DeviceSettings and its Desired part to be non-null, since both are dereferenced
        /// directly.
        /// </summary>
        public override GetInverterModeSettingsDto GetDesiredPowerModeSchedulesForPortal()
        {
            // A missing work mode becomes Auto below, and a missing power becomes 0 W.
            var desiredWorkMode = this.ReadInt(true, new V2Setting(V2Section.InverterControl, HVH3PSettingPaths.InverterModeSettingName));
            var desiredPowerWatts = this.ReadInt(true, new V2Setting(V2Section.InverterControl, HVH3PSettingPaths.InverterModePowerSettingName)) ?? 0;
            
            // Only schedules holding at least one inverter control setting are kept; the chain
            // gives null when the schedule part is missing, and that case becomes an empty
            // dictionary.
            var schedulesBeforeConversion = this.DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules?
                .Where(x => x.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() ?? false);
            
            return new GetInverterModeSettingsDto(
                mode: new InverterModePair(
                    mode: desiredWorkMode == null ? InverterModeValue.Auto : FromTwinWorkMode(desiredWorkMode.Value), // added null conversion to Auto based on logic in method above
                    powerW: desiredPowerWatts),
                schedules: (schedulesBeforeConversion == null) ? new Dictionary<string, ScheduleInfoDto>() : ToScheduleInfoDto(schedulesBeforeConversion));
        }
        
        /// <summary>
        /// Maps each mode to its schedule action text; a value with no case here, such as an
        /// undefined byte from FromTwinWorkMode, throws InvalidOperationException.
        /// </summary>
        public static string EncodeToScheduleAction(InverterModeValue inverterModeValue)
        {
            return inverterModeValue switch
            {
                InverterModeValue.NoMode => "NoMode",
                InverterModeValue.ChargeBattery => "ChargeB",
                InverterModeValue.DischargeBattery => "DischargeB",
                InverterModeValue.Auto => "Auto",
                InverterModeValue.ImportPower => "Import",
                InverterModeValue.ExportPower => "Export",
                InverterModeValue.Conserve => "Conserve",
                InverterModeValue.BuyPower => "BuyPower",
                InverterModeValue.ForceChargeBattery => "ForceChargeBattery",
                InverterModeValue.ForceDischargeBattery => "ForceDischargeBattery",
                InverterModeValue.Hibernate => "Hibernate",
                InverterModeValue.Offgrid => "Offgrid",
                InverterModeValue.SellPower => "SellPower",
                InverterModeValue.Stop => "Stop",
                _ => throw new InvalidOperationException()
            };
        }
        
        /// <summary>
        /// Converts each schedule into a ScheduleInfoDto under the schedule's key. A schedule whose
        /// conversion throws, for example through a null settings part or an unmapped mode, is left
        /// out instead of failing the whole result.
        /// </summary>
        internal static Dictionary<string, ScheduleInfoDto> ToScheduleInfoDto(IEnumerable<KeyValuePair<string, ScheduleV2Dto>> schedules)
        {
            var dictionaryToReturn = new Dictionary<string, ScheduleInfoDto>();
            
            foreach (var keyValuePair in schedules)
            {
                try
                {
                    var dto = keyValuePair.Value;
                    var scheduleSettings = dto.DesiredScheduledSettings.InverterControlSettings;
                    // Mode and power come from the schedule's own inverter control settings, with
                    // a missing mode read as Auto and missing power as 0 W, the same defaults the
                    // portal getter uses for the current mode.
                    var workMode = SettingsReader.ReadInt(scheduleSettings, HVH3PSettingPaths.InverterModeSettingName);
                    var powerWatts = (SettingsReader.ReadInt(scheduleSettings, HVH3PSettingPaths.InverterModePowerSettingName) ?? 0);
                    var priority = dto.Priority;
                    var startAtUtc = dto.StartAtUtc;
                    var endAtUtc = dto.EndAtUtc;
                    var startTime = dto.StartTimeOfDay;
                    var duration = dto.Duration;
                    var daysActive = (ScheduleDays?)dto.DaysOfWeekActive;
                    
                    // The mode is turned back into action text through EncodeToScheduleAction, so
                    // each entry stores text rather than the enum.
                    dictionaryToReturn[keyValuePair.Key] = new ScheduleInfoDto(
                        priority, 
                        startAtUtc, 
                        endAtUtc, 
                        startTime, 
                        duration, 
                        daysActive, 
                        EncodeToScheduleAction(workMode == null ? InverterModeValue.Auto : FromTwinWorkMode(workMode.Value)), 
                        powerWatts);
                }
                catch (Exception)
                {
                    // the dictionary will not contain this Schedule (e.g. otherwise we have a dictionary with one schedule missing => whole UI fails)
                }
            }


            return dictionaryToReturn;
        }
        
        /// <summary>
        /// Turns one schedule into a one-off PowerModeSchedule, or returns null when it has no full
        /// UTC window or its conversion throws.
        /// </summary>
        internal static PowerModeSchedule ToPowerPlanSchedule(KeyValuePair<string, ScheduleV2Dto> pair)
        {
            try
            {
                var dto = pair.Value;
                
                // Return null when StartAt or EndAt is null, this is case when schedule is disabled by setting it utcTimes to null
                if (!(dto.StartAtUtc.HasValue && dto.EndAtUtc.HasValue))
                {
                    // A schedule with either UTC bound missing counts as disabled and yields null
                    // instead of a schedule.
                    return null; 
                }
                
                var scheduleSettings = dto.DesiredScheduledSettings.InverterControlSettings;
                var workMode = SettingsReader.ReadInt(scheduleSettings, HVH3PSettingPaths.InverterModeSettingName);
                var powerWatts = (SettingsReader.ReadInt(scheduleSettings, HVH3PSettingPaths.InverterModePowerSettingName) ?? 0);
                
                // Duration is end minus start: a window from 10:00 to 12:30 UTC gives 2 h 30 min.
                return new PowerModeSchedule(
                    id: pair.Key, 
                    startTimeUtc: dto.StartAtUtc.Value, 
                    duration: dto.EndAtUtc.Value - dto.StartAtUtc.Value,
                    mode: new InverterModePair(
                        mode: workMode == null ? InverterModeValue.Auto : FromTwinWorkMode(workMode.Value), // added null conversion to Auto based on logic in method above
                        powerW: powerWatts));
            }
            catch (Exception)
            {
                // the dictionary will not contain this Schedule (e.g. otherwise we have a dictionary with one schedule missing => whole UI fails)
                return null;
            }
        }
        
        /// <summary>
        /// Casting through byte keeps only the low 8 bits in the default unchecked context: mode
        /// value 5 stays 5, while a twin value of 258 reads back as 2. Both directions share this
        /// truncation.
        /// </summary>
        public static int ToTwinWorkMode(InverterModeValue mode) => (int)(byte)mode;
        public static InverterModeValue FromTwinWorkMode(int inTwin) => (InverterModeValue)(byte)inTwin;

        /// <summary>
        /// Converts the desired schedules into type PowerModeSchedule and DailyPowerModeSchedule
        /// </summary>
        /// <returns>PowerModeSchedules and DailyPowerModeSchedules</returns>
        public override (IList<PowerModeSchedule>, IList<DailyPowerModeSchedule>) GetDesiredPowerModeSchedules()
        {
            // A missing schedule part falls back to an empty dictionary, so both lists come out
            // empty rather than null; DeviceSettings.Desired itself must not be null.
            var schedules = this.DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules?
                .Where(x => x.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() ?? false)
                ?? new Dictionary<string, ScheduleV2Dto>();
            
            // One-off schedules: each schedule with both UTC bounds yields an entry, and the rest
            // turn into null and are filtered out.
            var powerModeSchedules = schedules
                .Select(ToPowerPlanSchedule)
                .Where(s => s != null)
                .Select(s => s)
                .ToList();
            
            // Daily schedules come from the same filtered set, so a schedule that has both UTC
            // bounds and the daily fields appears in both lists.
            var dailyPowerModeSchedules = schedules
                .Select(ToDailyPowerModeSchedules)
                .Where(s => s != null)
                .Select(s => s)
                .ToList();
            
            return (powerModeSchedules, dailyPowerModeSchedules);
        }

        /// <summary>
        /// Turns one schedule into a repeating daily schedule in local time, tagged with the
        /// schedule's time zone alias.
        /// </summary>
        internal static DailyPowerModeSchedule ToDailyPowerModeSchedules(KeyValuePair<string, ScheduleV2Dto> pair)
        {
            try
            {
                var dto = pair.Value;
                
                if (!(dto.DaysOfWeekActive.HasValue && dto.StartTimeOfDay.HasValue && dto.Duration.HasValue))
                {
                    // Days, start time and duration must all be present; when any is missing the
                    // schedule is not a daily one and null is returned.
                    return null; 
                }
                
                var scheduleSettings = dto.DesiredScheduledSettings.InverterControlSettings;
                var workMode = SettingsReader.ReadInt(scheduleSettings, HVH3PSettingPaths.InverterModeSettingName);
                var powerWatts = (SettingsReader.ReadInt(scheduleSettings, HVH3PSettingPaths.InverterModePowerSettingName) ?? 0);
                

                // Unlike the one-off form, the duration is taken as stored rather than derived,
                // and the time zone alias is passed through even when null.
                return new DailyPowerModeSchedule(
                    id: pair.Key, 
                    startTimeLocal: dto.StartTimeOfDay.Value, 
                    duration: dto.Duration.Value,
                    daysOfWeekActive: (ScheduleDays)dto.DaysOfWeekActive.Value,
                    timeZoneIANA: dto.TzAlias,
                    mode: new InverterModePair(
                        mode: workMode == null ? InverterModeValue.Auto : FromTwinWorkMode(workMode.Value), 
                        powerW: powerWatts)); // added null conversion to Auto based on logic in method above;
            }
            catch (Exception)
            {
                // the dictionary will not contain this Schedule (e.g. otherwise we have a dictionary with one schedule missing => whole UI fails)
                return null;
            }
        }
        
        /// <summary>
        /// Returns the grid meter's serial number, firmware and type code from the reported twin.
        /// </summary>
        public override MeterCommunicationInfoDto GetReportedGridMeterCommunicationInfo() 
        {
            // When the reported software version has minor number 0, fixed values are returned
            // instead of twin reads; a missing version chain does not equal 0 and goes on to the
            // twin reads.
            if (DeviceSettings?.IdentityCard?.SoftwareVersion?.RossVersionNumber?.Minor == 0)
            {
                // Support for R211 release
                return new MeterCommunicationInfoDto(
                    "Unavailable",
                    "6",
                    "PA120");
            }

            // Each field is read separately, so any of them can be null while the others are
            // present.
            return new MeterCommunicationInfoDto(
                    SettingsReader.ReadStringByPath(this.DeviceSettings, isDesired: false, "settings/v2/meters/grid/MeterSerialNumber"),
                    SettingsReader.ReadStringByPath(this.DeviceSettings, isDesired: false, "settings/v2/meters/grid/MeterSoftwareVersion"),
                    SettingsReader.ReadStringByPath(this.DeviceSettings, isDesired: false, "settings/v2/meters/grid/MeterTypeCode"));
        }
        /// <summary>
        /// Takes no source and always reads the reported twin.
        /// </summary>
        public override string GetSerialNumberActual()
        {
            // Serial number in Setting V2 is the user entered value.  
            // Serial number actual is firmware capability
            return this.ReadString(false, HVH3PSettingPaths.SerialNumberActual);
        }
        
        /// <summary>
        /// Reported is the default source; Intent carries no firmware data and returns null.
        /// </summary>
        public override string GetFirmwareVersion(Contracts.DeviceManagement.FirmwareType firmwareType, UniveralSettingSource source = UniveralSettingSource.Reported)
        {
            if (source == UniveralSettingSource.Intent)
            {
                return null;
            }

            // After Intent is handled, every source other than Desired reads the reported twin.
            var isDesired = source == UniveralSettingSource.Desired;

            switch (firmwareType)
            {
                case Contracts.DeviceManagement.FirmwareType.Software:
                    // The two firmware paths are tried in opposite orders: desired prefers the EMS
                    // settings path, reported prefers the EMS firmware section, and each falls
                    // back to the other.
                    return isDesired ? 
                        (ReadStringByPath(this.DeviceSettings, isDesired, "settings/v2/ems/EMSFirmwareVersion") ?? ReadStringByPath(this.DeviceSettings, isDesired, "settings/v2/emsFirmware/version")) :
                        (ReadStringByPath(this.DeviceSettings, isDesired, "settings/v2/emsFirmware/version") ?? ReadStringByPath(this.DeviceSettings, isDesired, "settings/v2/ems/EMSFirmwareVersion"));

                case Contracts.DeviceManagement.FirmwareType.Meter:
                    // Meter firmware always comes from the reported meter info, whatever source
                    // was asked for, including the fixed value returned for minor version 0.
                    return this.GetReportedGridMeterCommunicationInfo().Firmware;

                case Contracts.DeviceManagement.FirmwareType.Inverter:
                    // The four version parts are read separately from the inverter section of the
                    // chosen twin.
                    var armMajor = ReadIntByPath(this.DeviceSettings, isDesired, "settings/v2/inverter/FWVersionARMMajor");
                    var armMinor = ReadIntByPath(this.DeviceSettings, isDesired, "settings/v2/inverter/FWVersionARMMinor");
                    var dspMajor = ReadIntByPath(this.DeviceSettings, isDesired, "settings/v2/inverter/FWVersionDSPMajor");
                    var dspMinor = ReadIntByPath(this.DeviceSettings, isDesired, "settings/v2/inverter/FWVersionDSPMinor");

                    // Null only when all four parts are missing; when some are present, the
                    // missing ones format as empty text.
                    if (!armMajor.HasValue && !armMinor.HasValue && !dspMajor.HasValue && !dspMinor.HasValue)
                    {
                        return null;
                    }

                    // Parts go DSP first, then ARM, each padded to two digits: DSP 3.12 and ARM
                    // 1.5 give "03120105", and with DSP major missing the same values give
                    // "120105". Parts of 100 or more print all their digits.
                    return $"{dspMajor:00}{dspMinor:00}{armMajor:00}{armMinor:00}";

                case Contracts.DeviceManagement.FirmwareType.Battery:
                    return null; // Not supported currently

                default:
                    return null;
            }
        }
    }
}
