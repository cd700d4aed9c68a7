/*
 * Reads one device's settings snapshot, passed to the constructor, and turns it into the setting
 * DTOs that the SettingsReader contract returns. Most getters switch three ways on
 * UniveralSettingSource: Intent reads the typed Intent object, Reported reads the device's
 * reported v2 settings (isDesired false), and any other value reads the desired v2 settings
 * (isDesired true). Which settings are offered depends on the product model defaults and on
 * software version flags in the identity card. Several getters build on others: site limits come
 * from the two limit-settings getters, CT flips feed the meter layout, and the schedule getters
 * run desired schedule entries through the static converters. The class keeps no state of its own
 * beyond the DeviceSettings it hands to the base.
 */
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.ViewModels;
using Quanotia.Units;
using Quanotia.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quanotia.Contracts.Api.Settings.Readers
{
	public class EH1PSettingsReader : SettingsReader
	{
		/// <summary>
		/// Passes the snapshot to the base, which exposes it as DeviceSettings to every getter
		/// below.
		/// </summary>
		public EH1PSettingsReader(DeviceInfoAndSettings deviceSettings) : base(deviceSettings)
		{
		}

		/// <summary>
		/// The model must be neither a smart battery inverter nor a three-phase inverter, and the
		/// software version flag must be exactly true. Because of "== true", a missing identity
		/// card, software version or flag gives false.
		/// </summary>
		private bool SupportsACCoupledWithAnotherInverter => 
			!ProductModelDefaults.IsSmartBatteryInverter 
			&& !ProductModelDefaults.IsThreePhaseInverter
			&& DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsAcCoupledMode == true;

		/// <summary>
		/// A null anywhere in the identity card chain gives false, so relay settings stay hidden
		/// until the version is known.
		/// </summary>
		private bool SupportsRelays => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsEmsRelaySettings == true;

		/// <summary>
		/// Same null rule as above: without a known software version, smart load control is not
		/// offered.
		/// </summary>
		private bool SupportsSmartLoadControl => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsSmartLoadControl == true;

		/// <summary>
		/// Null input gives null. Otherwise the result is true only when every bit of lookingFor is
		/// set. Example: v = 6 (binary 110) with lookingFor = 2 gives 6 &amp; 2 = 2, so true; with
		/// lookingFor = 3 it gives 6 &amp; 3 = 2, which is not 3, so false. A lookingFor of 0 is
		/// true for any non-null v.
		/// </summary>
		public static bool? IsSet(int? v, int lookingFor) => v == null ? (bool?)null : (v & lookingFor) == lookingFor;

		public override IEnumerable<UniversalSettingId> GetSupportedUniveralSettings(int? version = null)
		{
			// These three settings are listed for every device; the rest depend on the model and
			// software flags below.
			var featuresSupported = new List<UniversalSettingId>()
			{
				UniversalSettingId.BatterySettings,
				UniversalSettingId.CtFlip,
				UniversalSettingId.DataTest,
			};

			if (ProductModelDefaults.HasShadowScanFeature)
			{
				featuresSupported.Add(UniversalSettingId.ShadowScan);
			}

			if (SupportsACCoupledWithAnotherInverter)
			{
				featuresSupported.Add(UniversalSettingId.ACCoupled);
			}

			// "!= false" adds the setting when the flag is true and also when any link of the
			// chain is null. Only an explicit false leaves it out, which is the reverse of the "==
			// true" checks used for relays and AC coupling.
			if(DeviceSettings?.IdentityCard?.SoftwareVersion?.SoftwareSupportsGoodweSiteLimits != false)
			{
				featuresSupported.Add(UniversalSettingId.AS4777_2_GoodWeExportLimit);
			}

			// Same rule as the export limit: DRED is offered unless the software version
			// explicitly reports no support.
			if(DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsDred != false)
			{
				featuresSupported.Add(UniversalSettingId.DredSettings);
			}

			if (SupportsRelays)
			{
				// Relay support adds two settings together, so time zone aliases are offered only
				// alongside smart relays.
				featuresSupported.AddRange(new[]
				{
					UniversalSettingId.SmartRelaySettings,
					UniversalSettingId.TimeZoneAliasSettings
				});
			}

			if (SupportsSmartLoadControl)
			{
				featuresSupported.AddRange(new[]
				{
					UniversalSettingId.SmartLoadControl,
				});
			}

			return featuresSupported;
		}

		/// <summary>
		/// Reported reads the reported register and Intent reads the intent flag. Every other
		/// source, including Desired, reads the desired register.
		/// </summary>
		public override ShadowScanSettingsDto GetShadowScanSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => source switch
		{
			UniveralSettingSource.Reported => new ShadowScanSettingsDto(IsShadowScanTurnedOn(ReadInt(false, EH1PSettingPaths.ShadowScan))),
			UniveralSettingSource.Intent => new ShadowScanSettingsDto(DeviceSettings?.Intent?.EnableShadowScan),
			_ => new ShadowScanSettingsDto(IsShadowScanTurnedOn(ReadInt(true, EH1PSettingPaths.ShadowScan))),
		};

		/// <summary>
		/// Only the exact value 0x1001 counts as on. Any other stored number, including 1, reads as
		/// off, and a missing value stays null so callers can tell "off" from "unknown".
		/// </summary>
		private bool? IsShadowScanTurnedOn(int? settingValue) => settingValue == null ? (bool?)null : settingValue.Value == 0x1001;

		/// <summary>
		/// The source picks where the value comes from, and the result is always wrapped in a
		/// PowerFactorSettingsDto even when the value is null.
		/// </summary>
		public override PowerFactorSettingsDto GetPowerFactor(UniveralSettingSource source = UniveralSettingSource.Desired) => new PowerFactorSettingsDto(source switch
		{
			UniveralSettingSource.Intent => DeviceSettings?.Intent?.PowerFactorMinus1To1,
			UniveralSettingSource.Reported => ReadDecimal(false, ESGSettingPaths.PowerFactorMinus1To1),
			_ => ReadDecimal(true, ESGSettingPaths.PowerFactorMinus1To1),
		});

		/// <summary>
		/// Always built from Desired settings. Each limit type maps to a (functional, soft, hard)
		/// triple. A soft export limit of 5000 W gives (5000, 5000, null), and a hard limit of 3000
		/// W gives (3000, null, 3000). The special and flexible soft types are treated like soft,
		/// and no limit or a null type gives all nulls. For any typed limit the value must be
		/// present, because .Value on a null LimitInWatts or LimitInVA throws
		/// InvalidOperationException. An unmapped type throws NotImplementedException.
		/// </summary>
		public override SiteLimits GetSiteLimits()
		{
			var exportLimits = GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource.Desired);
			var genLimits = GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource.Desired);

			(int? functionalSiteExportLimitW, int? softSiteExportLimitW, int? hardSiteExportLimitW) exportWith = exportLimits.LimitType switch
			{
				null => (null, null, null),
				Telemetry.Enums.GoodWeSiteExportLimitType.NoLimit => (null, null, null),
				Telemetry.Enums.GoodWeSiteExportLimitType.SoftLimit => (exportLimits.LimitInWatts.Value, exportLimits.LimitInWatts.Value, (int?)null),
				Telemetry.Enums.GoodWeSiteExportLimitType.HardLimit => (exportLimits.LimitInWatts.Value, (int?)null, exportLimits.LimitInWatts.Value),
				Telemetry.Enums.GoodWeSiteExportLimitType.GoodWeSpecial => (exportLimits.LimitInWatts.Value, exportLimits.LimitInWatts.Value, (int?)null),
				Telemetry.Enums.GoodWeSiteExportLimitType.FlexibleSoftLimit => (exportLimits.LimitInWatts.Value, exportLimits.LimitInWatts.Value, (int?)null),
				_ => throw new NotImplementedException($"Unknown GoodWe site export limits value = '{exportLimits.LimitType}'")
			};

			(int? functionalSiteGenerationLimitVA, int? softSiteGenerationLimitVA, int? hardSiteGenerationLimitVA) genWith = genLimits.LimitType switch
			{
				null => (null, null, null),
				Telemetry.Enums.GoodWeSiteGenerationLimitType.NoLimit => (null, null, null),
				Telemetry.Enums.GoodWeSiteGenerationLimitType.SoftLimit => (genLimits.LimitInVA.Value, genLimits.LimitInVA.Value, (int?)null),
				Telemetry.Enums.GoodWeSiteGenerationLimitType.HardLimit => (genLimits.LimitInVA.Value, (int?)null, genLimits.LimitInVA.Value),
				_ => throw new NotImplementedException($"Unknown GoodWe site limits value = '{genLimits.LimitType}'")
			};

			// Each nullable int becomes a nullable Watt or VoltAmps, so a null in the triple stays
			// null in SiteLimits.
			return new SiteLimits(
				exportWith.Item1.HasValue ? (Watt)exportWith.Item1.Value : (Watt?)null,
				exportWith.Item2.HasValue ? (Watt)exportWith.Item2.Value : (Watt?)null,
				exportWith.Item3.HasValue ? (Watt)exportWith.Item3.Value : (Watt?)null,
				genWith.Item1.HasValue ? (VoltAmps)genWith.Item1.Value : (VoltAmps?)null,
				genWith.Item2.HasValue ? (VoltAmps)genWith.Item2.Value : (VoltAmps?)null,
				genWith.Item3.HasValue ? (VoltAmps)genWith.Item3.Value : (VoltAmps?)null);
		}

		/// <summary>
		/// This export limit form and the three AS4777 variants below always throw
		/// NotSupportedException. This reader serves site export limits through the limit-type
		/// getter that follows and through GetSiteLimits.
		/// </summary>
		public override SiteExportSettingsDto GetSiteExportLimitSettings(UniveralSettingSource source) => throw new NotSupportedException("GEN3 inverter does not support site export limit of this type");

		public override GetAS4777_2_2020_ExportLimitsSettingsDto GetAS4777SiteExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => throw new NotSupportedException("GEN3 inverter does not support this setting.");

		public override GetAS4777_2_2020_GenerationLimitsSettingsDto GetAS4777GenerationExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => throw new NotSupportedException("GEN3 inverter does not support this setting.");

		public override GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => throw new NotSupportedException("GEN3 inverter does not support this setting.");

		public override GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource source)
		{
			// Intent already stores the typed value. Reported and Desired store a string that the
			// static converter below maps, so a missing string gives a null type.
			var limitType = source switch
			{
				UniveralSettingSource.Intent => DeviceSettings?.Intent?.SiteExportLimitType,
				UniveralSettingSource.Reported => ToGoodWeSiteExportLimitType(ReadString(false, ESGSettingPaths.ExportLimitType)),
				_ => ToGoodWeSiteExportLimitType(ReadString(true, ESGSettingPaths.ExportLimitType)),
			};

			// The min/max range depends only on the limit type, not on the source.
			var (minWatts, maxWatts) = GetSiteExportLimitRange(limitType);

			// Hard limits read the hard max register; soft, flexible soft and the special type all
			// read the soft max register. No limit or a null type gives no register, so the value
			// passed on is null and no register is read.
			V2Setting? setting = limitType switch
			{
				Telemetry.Enums.GoodWeSiteExportLimitType.HardLimit => ESGSettingPaths.ExportLimitHardMax,
				Telemetry.Enums.GoodWeSiteExportLimitType.SoftLimit => ESGSettingPaths.ExportLimitSoftMax,
				Telemetry.Enums.GoodWeSiteExportLimitType.FlexibleSoftLimit => ESGSettingPaths.ExportLimitSoftMax,
				Telemetry.Enums.GoodWeSiteExportLimitType.GoodWeSpecial => ESGSettingPaths.ExportLimitSoftMax,
				_ => null
			};

			// Intent takes its value from SiteExportLimitInWatts and never uses the register
			// chosen above.
			return source switch
			{
				UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(limitType, new MinMaxValueDto(minWatts, maxWatts, DeviceSettings?.Intent?.SiteExportLimitInWatts)),
				UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(limitType, new MinMaxValueDto(minWatts, maxWatts, setting == null ? null : ReadInt(false, setting.Value))),
				_ => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(limitType, new MinMaxValueDto(minWatts, maxWatts, setting == null ? null : ReadInt(true, setting.Value)))
			};
		}

		public override GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource source)
		{
			// Unlike the export getter, a null Intent type becomes NoLimit here. Reported and
			// Desired can still give null when the type string is missing.
			var limitType = source switch
			{
				UniveralSettingSource.Intent => DeviceSettings?.Intent?.SiteGenerationLimitType ?? Telemetry.Enums.GoodWeSiteGenerationLimitType.NoLimit,
				UniveralSettingSource.Reported => ToGoodWeSiteGenerationLimitType(ReadString(false, ESGSettingPaths.GenLimitType)),
				_ => ToGoodWeSiteGenerationLimitType(ReadString(true, ESGSettingPaths.GenLimitType)),
			};

			// A null or NoLimit type falls into the soft range of the range helper below.
			var (minVA, maxVA) = GetSiteGenerationLimitRange(limitType);

			// Soft and hard limits each have a register to read, so Desired and Reported carry a
			// null value only for the no-limit type.
			V2Setting? setting = limitType switch
			{
				Telemetry.Enums.GoodWeSiteGenerationLimitType.SoftLimit => ESGSettingPaths.GenLimitSoftMax,
				Telemetry.Enums.GoodWeSiteGenerationLimitType.HardLimit => ESGSettingPaths.GenLimitHardMax,
				_ => null
			};

			// Intent's value is GenerationSoftLimitVA converted with AsInt, whatever the limit
			// type. Reported and Desired read the register chosen above from their own settings.
			return source switch
			{
				UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(limitType, new MinMaxValueDto(minVA, maxVA, DeviceSettings?.Intent?.GenerationSoftLimitVA?.AsInt())),
				UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(limitType, new MinMaxValueDto(minVA, maxVA, setting == null ? null : ReadInt(false, setting.Value))),
				_ => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(limitType, new MinMaxValueDto(minVA, maxVA, setting == null ? null : ReadInt(true, setting.Value)))
			};
		}

		(int, int) GetSiteGenerationLimitRange(Telemetry.Enums.GoodWeSiteGenerationLimitType? limitType)
		{
			// Each pair holds the minimum and maximum defaults for the limit type.
			return limitType switch
			{
				Telemetry.Enums.GoodWeSiteGenerationLimitType.HardLimit => (ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt()),
				_ => (ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt()),

			};
		}

		/// <summary>
		/// A hard limit uses the MinimumSiteExportWatts / MaximumSiteExportWatts pair. Every other
		/// type, including null and NoLimit, uses the MinSiteExportPowerHardW /
		/// MaxSiteExportPowerHardW pair.
		/// </summary>
		private (int, int) GetSiteExportLimitRange(Telemetry.Enums.GoodWeSiteExportLimitType? limitType)
		{
			return limitType switch
			{
				Telemetry.Enums.GoodWeSiteExportLimitType.HardLimit => (ProductModelDefaults.MinimumSiteExportWatts, ProductModelDefaults.MaximumSiteExportWatts),
				_ => (ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt()),
			};
		}

		/// <summary>
		/// The match is exact and case-sensitive. Null gives null and "Off" gives NoLimit. Any
		/// string other than the three listed, such as "off" or "Soft", falls back to SoftLimit
		/// instead of failing.
		/// </summary>
		internal static Telemetry.Enums.GoodWeSiteGenerationLimitType? ToGoodWeSiteGenerationLimitType(string v)
		{
			return v switch
			{
				null => null,
				"Off" => Telemetry.Enums.GoodWeSiteGenerationLimitType.NoLimit,
				"SoftLimit" => Telemetry.Enums.GoodWeSiteGenerationLimitType.SoftLimit,
				"HardLimit" => Telemetry.Enums.GoodWeSiteGenerationLimitType.HardLimit,
				_ => Telemetry.Enums.GoodWeSiteGenerationLimitType.SoftLimit,
			};
		}

		/// <summary>
		/// Same rules as the generation converter, with one extra case: "Both" maps to the special
		/// type, which GetSiteLimits treats like a soft limit. Unlisted strings fall back to
		/// SoftLimit.
		/// </summary>
		internal static Telemetry.Enums.GoodWeSiteExportLimitType? ToGoodWeSiteExportLimitType(string v)
		{
			return v switch
			{
				null => null,
				"Off" => Telemetry.Enums.GoodWeSiteExportLimitType.NoLimit,
				"SoftLimit" => Telemetry.Enums.GoodWeSiteExportLimitType.SoftLimit,
				"HardLimit" => Telemetry.Enums.GoodWeSiteExportLimitType.HardLimit,
				"Both" => Telemetry.Enums.GoodWeSiteExportLimitType.GoodWeSpecial,
				_ => Telemetry.Enums.GoodWeSiteExportLimitType.SoftLimit,
			};
		}

		/// <summary>
		/// Null gives null. A non-null id must be a valid GUID string, because Guid.Parse throws
		/// FormatException otherwise.
		/// </summary>
		internal static Guid? ToGuid(string gridProfileId) => gridProfileId != null ? Guid.Parse(gridProfileId) : null;



		/// <summary>
		/// Reported and Desired store the profile id as a string in EmsSettings and parse it with
		/// ToGuid, while Intent stores a Guid already. The third constructor argument is null for
		/// every source.
		/// </summary>
		public override GridProfileSettingsDto GetGridProfileSettings(UniveralSettingSource source) => source switch
		{
			UniveralSettingSource.Intent => new GridProfileSettingsDto(DeviceSettings?.Intent?.GridSafetyProfileId, DeviceSettings?.Intent?.GridSafetyProfileCorrelationId, null),
			UniveralSettingSource.Reported => new GridProfileSettingsDto(ToGuid(DeviceSettings?.Reported.SettingsV2?.EmsSettings?.GridProfileId), DeviceSettings?.Reported.SettingsV2?.EmsSettings?.GridProfileCorrelationId, null),
			_ => new GridProfileSettingsDto(ToGuid(DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileId), DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileCorrelationId, null),
		};

		/// <summary>
		/// Each SoC bound falls back to the model default on its own. Example: if ExplicitSettings
		/// sets only MinOnGridSoC0to100 = 20, the on-grid range becomes 20 to the default
		/// MaxOnGridSoCLimit. Intent is built directly from typed fields, Reported and Desired read
		/// registers, and any other source throws InvalidOperationException rather than being
		/// treated as Desired.
		/// </summary>
		public override BatterySettingsDto GetBatterySettings(UniveralSettingSource source)
		{
			var minOnGridMax = DeviceSettings?.ExplicitSettings?.MinOnGridSoC0to100 ?? ProductModelDefaults.MinOnGridSoCLimit;
			var maxOnGridMax = DeviceSettings?.ExplicitSettings?.MaxOnGridSoC0to100 ?? ProductModelDefaults.MaxOnGridSoCLimit;

			var minOffGridMax = DeviceSettings?.ExplicitSettings?.MinOffGridSoC0to100 ?? ProductModelDefaults.MinOffGridSoCLimit;
			var maxOffGridMax = DeviceSettings?.ExplicitSettings?.MaxOffGridSoC0to100 ?? ProductModelDefaults.MaxOffGridSoCLimit;

			// The four bounds are bundled into one named tuple so the battery read and battery
			// count helpers share a single parameter shape.
			var minMaxes = (
				MinOnGridSoC0to100: minOnGridMax,
				MaxOnGridSoC0to100: maxOnGridMax,
				MinOffGridSoC0to100: minOffGridMax,
				MaxOffGridSoC0to100: maxOffGridMax);


			return source switch
			{
				UniveralSettingSource.Intent => new BatterySettingsDto(
					DeviceSettings?.Intent?.BatteryManufacturer,
					new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount, ProductModelDefaults.MaximumBatteryCount, DeviceSettings?.Intent?.BatteryCount),
					new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere, ProductModelDefaults.MaximumMaxChargeCurrentAmpere, DeviceSettings?.Intent?.BatteryMaxChargeCurrent),
					null, // Max Charge Voltage is not available from intent
					new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere, ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, DeviceSettings?.Intent?.BatteryMaxDischargeCurrent),
					new MinMaxValueDto(minMaxes.MinOnGridSoC0to100, minMaxes.MaxOnGridSoC0to100, DeviceSettings?.Intent?.BatteryMinSoc),
					new MinMaxValueDto(minMaxes.MinOffGridSoC0to100, minMaxes.MaxOffGridSoC0to100, DeviceSettings?.Intent?.BatteryMinOffgridSoc),
					null, // Battery UUID Not available
					DeviceSettings?.Intent?.BatteryType,
					false), // Not relevant for EH1P
				UniveralSettingSource.Reported => ReadEH1PBatterySettings(false, minMaxes),
				UniveralSettingSource.Desired => ReadEH1PBatterySettings(true, minMaxes),
				_ => throw new InvalidOperationException(),
			};
		}

		/// <summary>
		/// Returns null for every source, so callers must handle a null result.
		/// </summary>
		public override DualPathBatterySettingsDto GetDualPathBatterySettings(UniveralSettingSource source)
		{
			//not supported
			return null;
		}

		/// <summary>
		/// Reads the battery registers from either settings set. The manufacturer comes from the
		/// protocol string through ToManufacturer, so a missing protocol reads as "None" rather
		/// than null. The battery count goes through GetBatteryCount, which returns int, so a
		/// missing count becomes 0 rather than null.
		/// </summary>
		private BatterySettingsDto ReadEH1PBatterySettings(bool isDesired, (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes)
		{
			// The SoC registers hold a fraction from 0 to 1, and this factor turns it into a 0–100
			// percentage.
			const int EH1PMaxSoc = 100;
			return new BatterySettingsDto(
					   ToManufacturer(ReadString(isDesired, EH1PSettingPaths.BatteryProtocol)),
					   new MinMaxValueDto
					   (
							min: ProductModelDefaults.MinimumBatteryCount,
							max: ProductModelDefaults.MaximumBatteryCount,
							value: GetBatteryCount(isDesired, minMaxes)
						),
					   new MinMaxValueDto
					   (
							min: ProductModelDefaults.MinimumMaxChargeCurrentAmpere,
							max: ProductModelDefaults.MaximumMaxChargeCurrentAmpere,
							value : ReadInt(isDesired, ESGSettingPaths.BatteryMaxChargeCurrent)
						), // Max Charge Current
					   ReadDecimal(isDesired, ESGSettingPaths.BatteryMaxChargeVoltage),
					   new MinMaxValueDto
					   (
							min: ProductModelDefaults.MinimumMaxDischargeCurrentAmpere,
							max: ProductModelDefaults.MaximumMaxDischargeCurrentAmpere,
							value: ReadInt(isDesired, ESGSettingPaths.BatteryMaxDischargeCurrent)
							), // Max Discharge Current
					   new MinMaxValueDto
					   (
							min: minMaxes.MinOnGridSoC0to100,
							max: minMaxes.MaxOnGridSoC0to100,
							value: (int?)(ReadDecimal(isDesired, ESGSettingPaths.BatteryMinSoc0to1) * EH1PMaxSoc)
							), // Min On grid SoC
					   new MinMaxValueDto
					   (
							min: minMaxes.MinOffGridSoC0to100,
							max: minMaxes.MaxOffGridSoC0to100,
							value: (int?)(ReadDecimal(isDesired, ESGSettingPaths.BatteryMinOffgridSoc0to1) * EH1PMaxSoc)
							), // Min Off grid SoC
					   null, // Battery UUID Not available
					   ReadString(isDesired, EH1PSettingPaths.BatteryType),
					   false); // Not relevant for EH1P
		}

		/// <summary>
		/// Desired reads only the battery count register. Reported first tries the batteryStack
		/// path, then that register, and if both are missing returns 0, the default for int.
		/// </summary>
		private int GetBatteryCount(bool isDesired, (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes)
		{
			if (isDesired)
			{
				return ReadInt(isDesired, ESGSettingPaths.BatteryCount) ?? default;
			}
			else
			{
				return ReadIntByPath(isDesired, "settings/v2/batteryStack/batteryCount") ?? ReadInt(isDesired, ESGSettingPaths.BatteryCount) ?? default;
			}
		}

		/// <summary>
		/// Values greater than 0 are true, 0 or less is false
		/// Missing or unparsable values are returned as null
		/// </summary>
		internal static bool? ToBitfieldValue(string value)
		{
			// int.TryParse accepts only whole numbers: "1" gives true, "-1" gives false, and "1.0"
			// or a null string gives null.
			return (!int.TryParse(value, out var v)) ? (bool?)null : (v > 0);
		}

		/// <summary>
		/// The int is turned into an invariant-culture numeric string before Enum.TryParse. A null
		/// input returns null without parsing.
		/// </summary>
		internal static SmartRelaySource? GetMode(int? input)
		{
			// Enum.TryParse accepts a numeric string even when no member has that value, as long
			// as it fits the enum's underlying type.
			if (input == null || !Enum.TryParse<SmartRelaySource>(input.Value.ToString(CultureInfo.InvariantCulture), out var output))
			{
				return null;
			}

			return output;
		}


		/// <summary>
		/// The whole alias object from the chosen settings set is wrapped; a missing object is
		/// passed on as null.
		/// </summary>
		private TimeZoneAliasSettingsDto GetTimeZoneAliasSettingsDtoFromControls(bool desired) => new TimeZoneAliasSettingsDto
		(
			desired ? DeviceSettings?.Desired?.SettingsV2?.TimeZoneAliasSettings : DeviceSettings?.Reported?.SettingsV2?.TimeZoneAliasSettings
		);

		/// <summary>
		/// The grid reference CT, defaulting to 1, gets the Grid role. The other CT gets ThirdParty
		/// when AC coupling is on and None otherwise. Both go into a single main meter. Example:
		/// grid reference 2 with AC coupling on gives CT1 ThirdParty and CT2 Grid. The flips are
		/// passed by ref but only read.
		/// </summary>
		private MetersDto GetConnectedMetersFromControls(UniveralSettingSource source, ref CtFlipStatusEncoder.CtFlipThreeCtNeutralDecoded flips)
		{
			// AC coupling is read from Desired whatever the source, and a null flag counts as off.
			var isACCoupled = GetACCoupledSettings(UniveralSettingSource.Desired).IsACCoupledEnabled.GetValueOrDefault();
			// A missing grid reference becomes 1. Callers must not pass Intent, because
			// GetGridReferenceCt throws NotSupportedException for it.
			var gridReferenceCt = new int?(GetGridReferenceCt(source).GetValueOrDefault(1));
			var remainingCts = new List<CtDto>();
			if (gridReferenceCt.GetValueOrDefault() == 1)
			{
				remainingCts.Add(new CtDto(1, CtRole.Grid, flips.IsCt1Flipped));
				var role = isACCoupled ? CtRole.ThirdParty : CtRole.None;
				remainingCts.Add(new CtDto(2, role, flips.IsCt2Flipped));
			}
			else if (gridReferenceCt.GetValueOrDefault() == 2)
			{
				remainingCts.Add(new CtDto(2, CtRole.Grid, flips.IsCt2Flipped));
				var role = isACCoupled ? CtRole.ThirdParty : CtRole.None;
				remainingCts.Add(new CtDto(1, role, flips.IsCt1Flipped));
			}
			else
			{
				// Any stored value other than 1 or 2, such as 0 or 3, ends the call with a plain
				// Exception.
				throw new Exception("Unrecognised Grid Reference Ct number");
			}

			// Sorting by CT number puts CT1 first whichever CT is the grid reference.
			var dto = new MetersDto(new[] {
			new MeterDto(MeterRole.Main, remainingCts.OrderBy(ct => ct.CtNumber).ToArray())
			});
			return dto;
		}

		private bool? GetDredSubscribedFromControls(bool desired)
		{
			var value = ReadInt(desired, EH1PSettingPaths.DredSubscribed);
			// Only the exact value 1 means subscribed; any other number is false and a missing
			// value stays null.
			return value.HasValue ? value == 1 : null;
		}

		/// <summary>
		/// Builds portal schedule entries keyed like the input. For each schedule, a missing
		/// inverter mode becomes Auto and a missing power becomes 0. Any exception while building
		/// one entry drops that schedule and moves on to the next. Such exceptions include a null
		/// DesiredScheduledSettings, and a mode that EncodeToScheduleAction cannot name, which
		/// throws InvalidOperationException. If a key repeats, the later entry overwrites the
		/// earlier one.
		/// </summary>
		internal static Dictionary<string, ScheduleInfoDto> ToScheduleInfos(IEnumerable<KeyValuePair<string, ScheduleV2Dto>> schedules)
		{
			var result = new Dictionary<string, ScheduleInfoDto>();
			foreach(var s in schedules)
			{
				try
				{
					var dto = s.Value;
					// The mode and power are read from this schedule's own inverter control
					// settings, not from the device's current settings.
					var desiredSettingsModes = dto.DesiredScheduledSettings.InverterControlSettings;

					var inverterMode = ReadInt(desiredSettingsModes, ESGSettingPaths.InverterModeSettingName);
					var inverterModePower = ReadInt(desiredSettingsModes, ESGSettingPaths.InverterModePowerSettingName) ?? 0;

					var scheduleInfoDto = new ScheduleInfoDto(
						dto.Priority, 
						dto.StartAtUtc, 
						dto.EndAtUtc, 
						dto.StartTimeOfDay, 
						dto.Duration, 
						(ScheduleDays?)dto.DaysOfWeekActive, 
						EncodeToScheduleAction(inverterMode == null ? InverterModeValue.Auto : FromTwinWorkMode(inverterMode.Value)), 
						inverterModePower);

					// Indexer assignment, so a repeated key replaces the earlier entry instead of
					// throwing.
					result[s.Key] = scheduleInfoDto;
				}
				catch (Exception)
				{
				}
			}

			return result;
		}

		/// <summary>
		/// Turns one schedule into a one-off schedule. Both UTC bounds are needed, and a schedule
		/// missing either gives null. The duration is End minus Start: a start of 10:00 and an end
		/// of 12:30 give 2 h 30 min. Mode and power defaults match ToScheduleInfos, and any
		/// exception gives null.
		/// </summary>
		internal static PowerModeSchedule ToScheduleDto(KeyValuePair<string, ScheduleV2Dto> pair)
		{
			try
			{
				var dto = pair.Value;

                if (dto.StartAtUtc == null || dto.EndAtUtc == null)
                {
                    return null;
                }

                var desiredSettingsModes = dto.DesiredScheduledSettings.InverterControlSettings;
				var inverterMode = ReadInt(desiredSettingsModes, ESGSettingPaths.InverterModeSettingName);
				var inverterModePower = ReadInt(desiredSettingsModes, ESGSettingPaths.InverterModePowerSettingName) ?? 0;

				return new PowerModeSchedule(pair.Key.ToString(), dto.StartAtUtc.Value, dto.EndAtUtc.Value - dto.StartAtUtc.Value, new InverterModePair(inverterMode == null ? InverterModeValue.Auto : FromTwinWorkMode(inverterMode.Value), inverterModePower));
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Turns one schedule into a recurring daily schedule. It needs days of week, a start time
		/// of day and a duration, and gives null without any of them. A schedule carrying both UTC
		/// bounds and these fields is returned by both converters, so it appears in both lists of
		/// GetDesiredPowerModeSchedules.
		/// </summary>
		internal static DailyPowerModeSchedule ToScheduleDtoRecurring(KeyValuePair<string, ScheduleV2Dto> pair)
		{
			try
			{
				var dto = pair.Value;
				if (dto.DaysOfWeekActive == null || dto.StartTimeOfDay == null || dto.Duration == null)
				{
					return null;
				}

				var desiredSettingsModes = dto.DesiredScheduledSettings.InverterControlSettings;
				var inverterMode = ReadInt(desiredSettingsModes, ESGSettingPaths.InverterModeSettingName);
				var inverterModePower = ReadInt(desiredSettingsModes, ESGSettingPaths.InverterModePowerSettingName) ?? 0;

				return new DailyPowerModeSchedule(pair.Key.ToString(), dto.StartTimeOfDay.Value, dto.Duration.Value, (ScheduleDays)dto.DaysOfWeekActive.Value, dto.TzAlias, new InverterModePair(inverterMode == null ? InverterModeValue.Auto : FromTwinWorkMode(inverterMode.Value), inverterModePower));
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Null or empty, and "none" in any letter case, give "None". Every other protocol string
		/// gives one fixed manufacturer name, so distinct protocols are not told apart.
		/// </summary>
		public static string ToManufacturer(string protocol)
		{
			if (string.IsNullOrEmpty(protocol))
			{
				return "None";
			}
			else if (protocol?.ToLower() == "none")
			{
				return "None";
			}
			else
			{
				return "Pylon";
			}
		}

		/// <summary>
		/// This is the reverse mapping. Null gives ("None", null), None gives ("None", "Parallel"),
		/// and any other manufacturer gives one fixed protocol with "Parallel". Feeding the
		/// protocol back into ToManufacturer gives "None" for the first two cases and the fixed
		/// name for the rest.
		/// </summary>
		public static (string protocol, string mode) FromManufacturer(Manufacturer? manufacturer)
		{
			if (manufacturer == null)
			{
				return ("None", null);
			}
			else if (manufacturer == Manufacturer.None)
			{
				return ("None", "Parallel");
			}
			else
			{
				return ("PylonUS", "Parallel");
			}
		}

		/// <summary>
		/// Reported and Desired read the same boolean register from their own settings set; Intent
		/// reads the typed flag.
		/// </summary>
		public override ACCoupledSettingsDto GetACCoupledSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => source switch
		{
			UniveralSettingSource.Reported => new ACCoupledSettingsDto
			(
				ReadBool(false, ESGSettingPaths.ACCoupledOnOff)
			),
			UniveralSettingSource.Intent => new ACCoupledSettingsDto
			(
				DeviceSettings?.Intent?.EnableACCoupledMode
			),
			_ => new ACCoupledSettingsDto
			(
				ReadBool(true, ESGSettingPaths.ACCoupledOnOff)
			)
		};

		/// <summary>
		/// Intent returns the stored list, which may be null. Reported and Desired always return a
		/// one-element list. The name falls back to "Relay 1", and the active state comes from the
		/// "Relay1Active" string through ToBitfieldValue.
		/// </summary>
		public override List<RelaySettingsDto> GetRelaySettings(UniveralSettingSource source) => source switch
		{
			UniveralSettingSource.Intent => DeviceSettings?.Intent?.RelaySettings,
			UniveralSettingSource.Reported => new List<RelaySettingsDto>
			{
				new RelaySettingsDto(
					name : DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.Relay1Name ?? "Relay 1",
					installed: DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.Relay1Installed,
					active: ToBitfieldValue(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("Relay1Active")))
			},
			_ => new List<RelaySettingsDto>
			{
				new RelaySettingsDto(
					name : DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.Relay1Name ?? "Relay 1",
					installed: DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.Relay1Installed,
					active: ToBitfieldValue(DeviceSettings?.Desired?.SettingsV2?.InverterSettings?.TryGetStringValue("Relay1Active")))
			},
		};

		/// <summary>
		/// Intent returns the stored object, which may be null. The Reported DTO omits name,
		/// installed, load type and the trigger power bounds. Desired fills those in and adds the
		/// trigger power bounds from the model defaults. Both pass the source through GetMode.
		/// </summary>
		public override SmartRelaySettingsDto GetSmartRelaySettings(UniveralSettingSource source) => source switch
		{
			UniveralSettingSource.Intent => DeviceSettings?.Intent?.SmartRelaySettings,
			UniveralSettingSource.Reported => new SmartRelaySettingsDto
			(
				mode: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Mode,
				enabled: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Enabled,
				source: GetMode((int?)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Source),
				onTrigger: (int?)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnTrigger,
				onDelay: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnDelay,
				offTrigger: (int?)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffTrigger,
				offDelay: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffDelay,
				minRunTime: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinRunTime,
				minOffTime: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinOffTime,
				dailyRunTimeTarget: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
				dailyRunTimeCompletionTime: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
				dailyRunTimeUseExcessPower: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
				relayActiveHigh: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
				timeZoneAlias: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias
			),
			_ => new SmartRelaySettingsDto
			(
				name: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Name,
				installed: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Installed,
				loadType: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.LoadType,
				mode : DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Mode,
				enabled: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Enabled,
				source: GetMode((int?)DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Source),
				onTrigger: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnTrigger,
				onDelay: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnDelay,
				offTrigger: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffTrigger,
				offDelay: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffDelay,
				minRunTime: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinRunTime,
				minOffTime: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinOffTime,
				dailyRunTimeTarget: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
				dailyRunTimeCompletionTime: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
				dailyRunTimeUseExcessPower: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
				relayActiveHigh: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
				timeZoneAlias: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias,
				minTriggerPowerW: ProductModelDefaults.MinSmartLoadControlTriggerPowerW.AsInt(),
				maxTriggerPowerW: ProductModelDefaults.MaxSmartLoadControlTriggerPowerW.AsInt()
			),
		};

		/// <summary>
		/// Intent returns the stored alias object; Reported and Desired wrap the object from their
		/// settings set.
		/// </summary>
		public override TimeZoneAliasSettingsDto GetTimeZoneAliasSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => source switch
		{
			UniveralSettingSource.Intent => DeviceSettings?.Intent?.TimeZoneAliasSettings,
			UniveralSettingSource.Reported => GetTimeZoneAliasSettingsDtoFromControls(false),
			_ => GetTimeZoneAliasSettingsDtoFromControls(true),
		};

		/// <summary>
		/// Intent returns its two flags with no meters and before any decoding. This early return
		/// matters, because the meter step reads the grid reference CT, which throws
		/// NotSupportedException for Intent. For the other sources, the integer at the CT flip path
		/// is decoded first, and the decoded flips then set both the returned flags and each CT in
		/// the meter list.
		/// </summary>
		public override CtFlipStatusDto GetCtFlipSettings(UniveralSettingSource source)
		{
			if (source == UniveralSettingSource.Intent)
			{
				return new CtFlipStatusDto(DeviceSettings?.Intent?.IsCt1Flipped, DeviceSettings?.Intent?.IsCt2Flipped, null);
			}

			var flips = source switch
			{
				UniveralSettingSource.Reported => CtFlipStatusEncoder.DecodeThreeCtNeutral(ReadIntByPath(false, ESGSettingPaths.CtFlipSettingPath)),
				_ => CtFlipStatusEncoder.DecodeThreeCtNeutral(ReadIntByPath(true, ESGSettingPaths.CtFlipSettingPath)),
			};
			var meters = GetConnectedMetersFromControls(source, ref flips);
			return new CtFlipStatusDto(flips.IsCt1Flipped, flips.IsCt2Flipped, meters);
		}

		/// <summary>
		/// Checks each expected setting against Desired InverterSettings by name and returns one
		/// message per mismatch; an empty input gives an empty list. TimeSpan values are compared
		/// as total seconds in invariant text: "00:05:00" becomes "300". A stored 300 matches, but
		/// a stored "300.0" does not. Other types compare ToString output exactly. An exception for
		/// one setting becomes a message and the loop continues. Such exceptions include a null
		/// Desired chain or an unparsable TimeSpan.
		/// </summary>
		public override IEnumerable<string> GetGridSafetyDifferences(IEnumerable<ManagedInverterSetting> expectedSettings)
		{
			var discrepancies = new List<string>();

			foreach (var s in expectedSettings)
			{
				try
				{
					if (DeviceSettings.Desired.SettingsV2.InverterSettings.TryGetValue(s.Name, out var expectedSettingObject))
					{
						if (s.ValueType == InverterSettingValueType.TimeSpan)
						{
							var actualSetting = expectedSettingObject.ToString();
							
							var expectedSetting = TimeSpan.Parse(s.Value, CultureInfo.InvariantCulture).TotalSeconds.ToString(CultureInfo.InvariantCulture);

							if (actualSetting != expectedSetting)
							{
								discrepancies.Add($"Setting '{s.Name}' ({s.ValueType}) exists but with a different value (Expected:{expectedSetting} (TimeSpan = {s.Value}), Actual: {actualSetting})");
							}
						}
						else if (expectedSettingObject.ToString() != s.Value)
						{
							discrepancies.Add($"Setting '{s.Name}' ({s.ValueType}) exists but with a different value (Expected:{s.Value}, Actual:{expectedSettingObject})");
						}
					}
					else
					{
						discrepancies.Add("Setting'" + s.Name + "' does not existing in Desired.Settings.V2.");
					}
				}
				catch(Exception ex)
				{
					discrepancies.Add($"Setting'{s.Name}' ({s.ValueType}) has invalid value and could be be cast to string.  {ex.Message}");
				}
			}

			return discrepancies;
		}

		/// <summary>
		/// Returns the desired version number that the reported settings say they correspond to, or
		/// null if any link is missing.
		/// </summary>
		public override long? GetVersionOfCorrespondingDesiredFromReported() => DeviceSettings?.Reported?.SettingsV2?.CorrespondingDesired;

		public override bool? GetDredSettings(UniveralSettingSource source = UniveralSettingSource.Desired) => source switch
		{
			UniveralSettingSource.Intent => DeviceSettings?.Intent?.DredSubscribed,
			UniveralSettingSource.Reported => GetDredSubscribedFromControls(false),
			_ => GetDredSubscribedFromControls(true),
		};

		/// <summary>
		/// Returns disabled with 0 for every source; no register is read.
		/// </summary>
		public override MeterTestSettingsDto GetMeterTestSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
		{
			return new MeterTestSettingsDto(false, 0);
		}

		/// <summary>
		/// Intent throws NotSupportedException. The other sources read the grid reference CT path
		/// from the matching settings set and may return null, which the meter builder treats as 1.
		/// </summary>
		public int? GetGridReferenceCt(UniveralSettingSource source) => source switch
		{
			UniveralSettingSource.Intent => throw new NotSupportedException("Grid reference ct not available from intent at this time."),
			UniveralSettingSource.Reported => ReadIntByPath(DeviceSettings, false, ESGSettingPaths.GridReferenceCTSettingPath),
			_ => ReadIntByPath(DeviceSettings, true, ESGSettingPaths.GridReferenceCTSettingPath),
		};

		/// <inheritdoc/>
		public override bool IsBatteryMismatchProtectionEnabled()
		{
			// Battery mismatch protection is always enabled for EH1P devices
			return true;
		}

		public override TimeSpan? GetPowerRampRateLimit()
        {
			// Read only from reported settings. The string must be a whole number of seconds: "30"
			// gives 30 s, while "30.5" or a missing value gives null.
			var value = ToInt(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("PowerRampGenerate_WgraPos"));
			if (value == null)
			{
				return null;
			}

			return TimeSpan.FromSeconds(value.Value);
		}

        public override GetInverterModeSettingsDto GetDesiredPowerModeSchedulesForPortal()
		{
			// The current mode and power come from the desired InverterControl section; a missing
			// mode becomes Auto and missing power becomes 0.
			var simpleInverterMode = ReadInt(DeviceSettings, true, new V2Setting(V2Section.InverterControl, ESGSettingPaths.InverterModeSettingName));
			var simpleInverterModePower = ReadInt(DeviceSettings, true, new V2Setting(V2Section.InverterControl, ESGSettingPaths.InverterModePowerSettingName)) ?? 0;

			// Desired must be non-null here, since only SettingsV2 and below are null-checked.
			// Only schedules with at least one inverter control setting are kept, and no schedules
			// gives an empty dictionary.
			var dictionary = DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules?.Where(x => x.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() == true);
			return new GetInverterModeSettingsDto(new InverterModePair(simpleInverterMode == null ? InverterModeValue.Auto : FromTwinWorkMode(simpleInverterMode.Value), simpleInverterModePower),
				dictionary == null ? new Dictionary<string, ScheduleInfoDto>() : ToScheduleInfos(dictionary));
		}

		public override (IList<PowerModeSchedule>, IList<DailyPowerModeSchedule>) GetDesiredPowerModeSchedules()
		{
			// Uses the same filter as the portal getter. The filtered sequence is enumerated
			// twice, once by each converter.
			var dictionary = DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules?.Where(x => x.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() == true);

			// One-off and recurring conversions run over the same schedules, and nulls are
			// dropped. A schedule that fits neither shape is in neither list.
			var modesList = (dictionary ?? new Dictionary<string, ScheduleV2Dto>()).Select(ToScheduleDto).Where(s => s != null).ToList();
			var dailyList = (dictionary ?? new Dictionary<string, ScheduleV2Dto>()).Select(ToScheduleDtoRecurring).Where(s => s != null).ToList();

			return (modesList, dailyList);
		}

		public override MeterCommunicationInfoDto GetReportedGridMeterCommunicationInfo()
		{
			//GEN3's swVersion 2.0 does not support meter settings, return some basic values for system setup
			if (DeviceSettings?.IdentityCard?.SoftwareVersion?.RossVersionNumber?.Minor == 0)
			{
				return new MeterCommunicationInfoDto(serialNumber: "Unavailable", firmware: "6", meterType: "PA120");
			}

			// The three meter fields come from reported grid meter paths whatever source callers
			// care about, and each may be null.
			return new MeterCommunicationInfoDto(
				serialNumber: ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterSerialNumber"),
				firmware: ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterSoftwareVersion"),
				meterType: ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterTypeCode")
			);
		}



		public override string GetSerialNumberActual()
		{
			// The actual serial number is read from reported settings only.
			return ReadString(false, ESGSettingPaths.SerialNumberActual);
		}

		/// <summary>
		/// Stores the mode as its plain integer value.
		/// </summary>
		public static int ToTwinWorkMode(InverterModeValue mode) => (int)mode;

		/// <summary>
		/// The byte cast keeps only the low eight bits, so 257 becomes 1. A value with no enum
		/// member passes through unnamed, and EncodeToScheduleAction then throws on it.
		/// </summary>
		public static InverterModeValue FromTwinWorkMode(int inTwin) => (InverterModeValue)(byte)inTwin;

		public static string EncodeToScheduleAction(InverterModeValue inverterModeValue)
		{
			// Each mode maps to a fixed action string. Unlisted values throw
			// InvalidOperationException, which ToScheduleInfos catches by dropping that schedule.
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
		/// Intent gives null. Only Desired reads desired settings; every other source reads
		/// reported settings. For software, Desired tries the ems path first and falls back to the
		/// emsFirmware path, while reported does the reverse. The meter firmware always comes from
		/// the reported meter info, including its fixed placeholder. Battery and unknown types give
		/// null.
		/// </summary>
		public override string GetFirmwareVersion(FirmwareType firmwareType, UniveralSettingSource source = UniveralSettingSource.Reported)
		{
			if (source == UniveralSettingSource.Intent)
				return null;

			bool isDesired = source == UniveralSettingSource.Desired;

			switch (firmwareType)
			{
				case FirmwareType.Software:
					if (isDesired)
					{
						return ReadStringByPath(DeviceSettings, isDesired, "settings/v2/ems/EMSFirmwareVersion") ?? ReadStringByPath(DeviceSettings, isDesired, "settings/v2/emsFirmware/version");
					}
					return ReadStringByPath(DeviceSettings, isDesired, "settings/v2/emsFirmware/version") ?? ReadStringByPath(DeviceSettings, isDesired, "settings/v2/ems/EMSFirmwareVersion");
				case FirmwareType.Meter:
					var meterInfo = GetReportedGridMeterCommunicationInfo();
					return meterInfo.Firmware;

				case FirmwareType.Inverter:
					{
						var vArmMajor = ReadIntByPath(DeviceSettings, isDesired, "settings/v2/inverter/FWVersionARMMajor");
						var vArmMinor = ReadIntByPath(DeviceSettings, isDesired, "settings/v2/inverter/FWVersionARMMinor");
						var vDspMajor = ReadIntByPath(DeviceSettings, isDesired, "settings/v2/inverter/FWVersionDSPMajor");
						var vDspMinor = ReadIntByPath(DeviceSettings, isDesired, "settings/v2/inverter/FWVersionDSPMinor");



						if (!vArmMajor.HasValue && !vArmMinor.HasValue && !vDspMajor.HasValue && !vDspMinor.HasValue)
						{
							return null;
						}

						// Each part is formatted as two digits in the order DSP major, DSP minor,
						// ARM major, ARM minor, so DSP 1.5 with ARM 12.3 gives "01051203". A
						// single missing part formats as nothing: with ARM major missing, the
						// result is "010503".
						return $"{vDspMajor:00}{vDspMinor:00}{vArmMajor:00}{vArmMinor:00}";
					}
				case FirmwareType.Battery:
					return null;
				case FirmwareType.Unknown:
				default:
					return null;
			}
		}

		private static int? ToInt(string s)
		{
            // Null or a string that is not a whole number gives null.
            return s != null && int.TryParse(s, out var value) ? value : null;
		}

	}
}
