/*
 * Holds the fixed capability envelope of one hardware configuration: min/max bounds for export,
 * site export and site generation limits, battery power, current and state-of-charge bounds,
 * power-factor bounds, feature flags, and the setting paths for site limits. Every value comes in
 * through one positional constructor and is stored as given, with no range or consistency checks,
 * so any Min ≤ Max relation depends on the caller. A few members keep public setters and can
 * change after construction; the rest are fixed once built.
 */
using Quanotia.Units;

namespace Quanotia.HardwareConfigurations
{
    public class HardwareCapability
    {
        /// <summary>
        /// Parameters are positional and long runs share a type (Watt, VoltAmps, Ampere, int, bool,
        /// string), so two swapped arguments still compile; check each call against this list. The
        /// assignment order below differs from the parameter order, and supportsThirdPartyInverter
        /// is stored in SupportsMeasuringThirdPartyInverter.
        /// </summary>
        public HardwareCapability(Watt minExportPower, Watt maxExportPower, Watt maxInverterExportPowerPlateRating, Watt maxInverterImportPowerPlateRating, Watt minSiteExportPower, Watt maxSiteExportPower, Watt minSiteExportPowerHardW, Watt maxSiteExportPowerHardW, VoltAmps minSiteGenerationPowerSoftVA, VoltAmps maxSiteGenerationPowerSoftVA, VoltAmps minSiteGenerationPowerHardVA, VoltAmps maxSiteGenerationPowerHardVA, decimal maxLaggingPowerFactor, decimal maxLeadingPowerFactor, string siteExportLimitHardPath, string siteExportLimitHardEnablePath, string siteGenerationLimitSoftPath, string siteGenerationLimitSoftEnablePath, string siteGenerationLimitHardPath, string siteGenerationLimitHardEnablePath, int minBatteryCount, int maxBatteryCount, Watt minWorkModePower, Watt maxWorkModePower, Watt minBatteryChargePower, Watt maxBatteryChargePower, Watt minBatteryDischargePower, Watt maxBatteryDischargePower, Watt minSmartLoadControlTriggerPowerW, Watt maxSmartLoadControlTriggerPowerW, Ampere minChargeCurrent, Ampere maxChargeCurrent, Ampere minDischargeCurrent, Ampere maxDischargeCurrent, int minOnGridSoCLimit, int maxOnGridSoCLimit, int minOffGridSoCLimit, int maxOffGridSoCLimit, bool supportsThreePhasePower, bool supportsConnectedPV, bool supportsThirdPartyInverter, bool supportsAS477722015GridProfiles, bool supportsAS477722020GridProfiles, bool supportsAS477722020Amd2024GridProfiles, bool supportsAS477722020SiteLimits, bool firstRelayConfigurable, int? plateRatedBatteryCapacityWattHours, bool supportsDredSubscribed)
        {
            this.MinExportPower = minExportPower;
            this.MaxExportPower = maxExportPower;
            this.MaxInverterExportPowerPlateRating = maxInverterExportPowerPlateRating;
            this.MaxInverterImportPowerPlateRating = maxInverterImportPowerPlateRating;
            this.MinSiteExportPower = minSiteExportPower;
            this.MaxSiteExportPower = maxSiteExportPower;
            this.MinSiteExportPowerHardW = minSiteExportPowerHardW;
            this.MaxSiteExportPowerHardW = maxSiteExportPowerHardW;
            this.MinSiteGenerationPowerSoftVA = minSiteGenerationPowerSoftVA;
            this.MaxSiteGenerationPowerSoftVA = maxSiteGenerationPowerSoftVA;
            this.MinSiteGenerationPowerHardVA = minSiteGenerationPowerHardVA;
            this.MaxSiteGenerationPowerHardVA = maxSiteGenerationPowerHardVA;
            this.MaxLaggingPowerFactor = maxLaggingPowerFactor;
            this.MaxLeadingPowerFactor = maxLeadingPowerFactor;
            this.MinBatteryCount = minBatteryCount;
            this.MaxBatteryCount = maxBatteryCount;
            this.MinWorkModePower = minWorkModePower;
            this.MaxWorkModePower = maxWorkModePower;
            this.MinBatteryChargePower = minBatteryChargePower;
            this.MaxBatteryChargePower = maxBatteryChargePower;
            this.MinBatteryDischargePower = minBatteryDischargePower;
            this.MaxBatteryDischargePower = maxBatteryDischargePower;
            this.MinSmartLoadControlTriggerPowerW = minSmartLoadControlTriggerPowerW;
            this.MaxSmartLoadControlTriggerPowerW = maxSmartLoadControlTriggerPowerW;
            this.MinChargeCurrent = minChargeCurrent;
            this.MaxChargeCurrent = maxChargeCurrent;
            this.MinDischargeCurrent = minDischargeCurrent;
            this.MaxDischargeCurrent = maxDischargeCurrent;
            this.MinOnGridSoCLimit = minOnGridSoCLimit;
            this.MaxOnGridSoCLimit = maxOnGridSoCLimit;
            this.MinOffGridSoCLimit = minOffGridSoCLimit;
            this.MaxOffGridSoCLimit = maxOffGridSoCLimit;
            this.SupportsThreePhasePower = supportsThreePhasePower;
            this.SupportsConnectedPV = supportsConnectedPV;
            this.SupportsMeasuringThirdPartyInverter = supportsThirdPartyInverter;
            this.SupportsAS477722020GridProfiles = supportsAS477722020GridProfiles;
            this.SupportsAS477722015GridProfiles = supportsAS477722015GridProfiles;
            this.SupportsAS477722020Amd2024GridProfiles = supportsAS477722020Amd2024GridProfiles;
            this.SupportsAS477722020SiteLimits = supportsAS477722020SiteLimits;
            this.IsFirstRelayConfigurable = firstRelayConfigurable;
            this.PlateRatedBatteryCapacityWattHours = plateRatedBatteryCapacityWattHours;
            this.SiteExportLimitHardPath = siteExportLimitHardPath;
            this.SiteExportLimitHardEnablePath = siteExportLimitHardEnablePath;
            this.SiteGenerationLimitSoftPath = siteGenerationLimitSoftPath;
            this.SiteGenerationLimitSoftEnablePath = siteGenerationLimitSoftEnablePath;
            this.SiteGenerationLimitHardPath = siteGenerationLimitHardPath;
            this.SiteGenerationLimitHardEnablePath = siteGenerationLimitHardEnablePath;
            this.SupportsDredSubscribed = supportsDredSubscribed;
        }

        /// <summary>
        /// The export bounds and the two inverter plate ratings have public setters, so unlike the
        /// get-only members any holder of the instance can overwrite them after construction.
        /// </summary>
        public Watt MinExportPower { get; set; }

        public Watt MaxExportPower { get; set; }

        public Watt MaxInverterExportPowerPlateRating { get; set; }

        public Watt MaxInverterImportPowerPlateRating { get; set; }

        /// <summary>
        /// These site export bounds have no path member in this class, unlike the hard export
        /// limit, which is paired with SiteExportLimitHardPath and SiteExportLimitHardEnablePath.
        /// </summary>
        public Watt MinSiteExportPower { get; }

        public Watt MaxSiteExportPower { get; }

        /// <summary>
        /// Hard site export bounds are in Watt while the generation bounds below are in VoltAmps,
        /// so the two are separate unit types and cannot be compared directly.
        /// </summary>
        public Watt MinSiteExportPowerHardW { get; }

        public Watt MaxSiteExportPowerHardW { get; }

        public VoltAmps MinSiteGenerationPowerSoftVA { get; }

        public VoltAmps MaxSiteGenerationPowerSoftVA { get; }

        public VoltAmps MinSiteGenerationPowerHardVA { get; }

        public VoltAmps MaxSiteGenerationPowerHardVA { get; }

        /// <summary>
        /// Power-factor bounds are plain decimals with no unit type, and nothing here enforces a
        /// range on them.
        /// </summary>
        public decimal MaxLaggingPowerFactor { get; }

        public decimal MaxLeadingPowerFactor { get; }

        /// <summary>
        /// Each site limit (hard export, soft generation, hard generation) has two settable
        /// strings, one for the limit value and one for its enable switch; they are independent, so
        /// setting one leaves its partner unchanged.
        /// </summary>
        public string SiteExportLimitHardPath { get; set; }

        public string SiteExportLimitHardEnablePath { get; set; }

        public string SiteGenerationLimitSoftPath { get; set; }

        public string SiteGenerationLimitSoftEnablePath { get; set; }

        public string SiteGenerationLimitHardPath { get; set; }

        public string SiteGenerationLimitHardEnablePath { get; set; }

        /// <summary>
        /// Plain ints stored as given; zero or negative counts are not rejected here.
        /// </summary>
        public int MinBatteryCount { get; }

        public int MaxBatteryCount { get; }

        public Watt MinWorkModePower { get; }

        public Watt MaxWorkModePower { get; }

        public Watt MinBatteryChargePower { get; }

        public Watt MaxBatteryChargePower { get; }

        public Watt MinBatteryDischargePower { get; }

        public Watt MaxBatteryDischargePower { get; }

        public Watt MinSmartLoadControlTriggerPowerW { get; }

        public Watt MaxSmartLoadControlTriggerPowerW { get; }

        /// <summary>
        /// Charge and discharge are bounded both by power in Watt above and by current in Ampere
        /// here, as separate members.
        /// </summary>
        public Ampere MinChargeCurrent { get; }

        public Ampere MaxChargeCurrent { get; }

        public Ampere MinDischargeCurrent { get; }

        public Ampere MaxDischargeCurrent { get; }

        /// <summary>
        /// State-of-charge bounds are bare ints split into on-grid and off-grid pairs, with no unit
        /// type or range check.
        /// </summary>
        public int MinOnGridSoCLimit { get; }

        public int MaxOnGridSoCLimit { get; }

        public int MinOffGridSoCLimit { get; }

        public int MaxOffGridSoCLimit { get; }

        public bool SupportsThreePhasePower { get; }

        public bool SupportsConnectedPV { get; }

        public bool SupportsMeasuringThirdPartyInverter { get; }

        /// <summary>
        /// The AS 4777.2 grid profile flags are independent booleans, so a configuration can report
        /// several editions as supported at once.
        /// </summary>
        public bool SupportsAS477722020GridProfiles { get; }

        public bool SupportsAS477722015GridProfiles { get; }

        public bool SupportsAS477722020Amd2024GridProfiles { get; }

        public bool SupportsAS477722020SiteLimits { get; }

        public bool IsFirstRelayConfigurable { get; }

        /// <summary>
        /// Null when no plate-rated battery capacity is given, so readers must handle the missing
        /// case rather than assume zero.
        /// </summary>
        public int? PlateRatedBatteryCapacityWattHours { get; }
        public bool SupportsDredSubscribed { get; }
    }
}
