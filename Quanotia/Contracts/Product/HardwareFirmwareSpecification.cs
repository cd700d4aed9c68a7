/*
 * Holds one hardware model's firmware limits and feature flags, built on HardwareSpecification.
 * The long constructor copies each argument into a get-only property. The short one sets only
 * family and model and leaves every limit at its type default. Computed members look up attributes
 * on the HardwareModel value to pick the settings generation and grid-profile setting ids, and
 * throw when those attributes are missing. Two methods turn the soft generation apparent-power
 * maximum and a power-factor limit into a reactive-power ceiling.
 */
using System;
using Quanotia.Units;
using Quanotia.Extensions;
using Quanotia.HardwareConfigurations;
using Quanotia.Contracts.Api.Metadata;

namespace Quanotia.Contracts.Product
{
    public class HardwareFirmwareSpecification : HardwareSpecification
    {
        /// <summary>
        /// Sets only the family and model; every limit, flag and power factor keeps its type
        /// default, and the reactive-power methods will compute from those defaults.
        /// </summary>
        public HardwareFirmwareSpecification(HardwareFamily hardwareFamily, HardwareModel hardwareModel)
            : base(hardwareFamily, hardwareModel)
        {
        }

        /// <summary>
        /// The parameter order does not follow the property order: hardwareFamily comes after
        /// canToggleMeasuringThirdPartyInverter, and the site-export and generation bounds are
        /// interleaved. Positional callers must match this list exactly. No min/max pair is checked
        /// here, so a minimum above its maximum is stored as given.
        /// </summary>
        public HardwareFirmwareSpecification(HardwareModel hardwareModel, ushort armVersion, int maximumExportPowerInWatts, int minimumExportPowerInWatts,
            int maxInverterExportPowerPlateRatingW, int maxInverterImportPowerPlateRatingW,
            int maximumBatteryChargePowerInWatts, int maximumBatteryDischargePowerInWatts,
            int minimumBatteryCount, int maximumBatteryCount,
            int minimumMaxChargeCurrentAmpere, int maximumMaxChargeCurrentAmpere,
            int minimumMaxDischargeCurrentAmpere, int maximumMaxDischargeCurrentAmpere,
            int minimumWorkPowerModeWatts, int maximumWorkPowerModeWatts,
            Watt minSiteExportPowerSoftW, int minimumSiteExportWatts, int maximumSiteExportWatts, Watt minSiteExportPowerHardW, Watt maxSiteExportPowerHardW,
            VoltAmps minSiteGenerationPowerSoftVA, VoltAmps maxSiteGenerationPowerSoftVA, VoltAmps minSiteGenerationPowerHardVA, VoltAmps maxSiteGenerationPowerHardVA,
            decimal maxLaggingPowerFactor, decimal maxLeadingPowerFactor,
            int minOnGridSoCLimit, int maxOnGridSoCLimit, int minOffGridSoCLimit, int maxOffGridSoCLimit,
            Watt minSmartLoadControlTriggerPowerW, Watt maxSmartLoadControlTriggerPowerW, bool firstRelayConfigurable,
            bool hasShadowScanFeature, bool canToggleMeasuringThirdPartyInverter, HardwareFamily hardwareFamily,
            bool supportsConnectedPV, bool supportsDredSubscribed)
            : base(hardwareFamily, hardwareModel)
        {
            ArmVersion = armVersion;
            MaximumExportPowerInWatts = maximumExportPowerInWatts;
            MinimumExportPowerInWatts = minimumExportPowerInWatts;
            MaxInverterExportPowerPlateRatingW = maxInverterExportPowerPlateRatingW;
            MaxInverterImportPowerPlateRatingW = maxInverterImportPowerPlateRatingW;
            MaximumBatteryChargePowerInWatts = maximumBatteryChargePowerInWatts;
            MaximumBatteryDischargePowerInWatts = maximumBatteryDischargePowerInWatts;
            MinimumBatteryCount = minimumBatteryCount;
            MaximumBatteryCount = maximumBatteryCount;
            MinimumMaxChargeCurrentAmpere = minimumMaxChargeCurrentAmpere;
            MaximumMaxChargeCurrentAmpere = maximumMaxChargeCurrentAmpere;
            MinimumMaxDischargeCurrentAmpere = minimumMaxDischargeCurrentAmpere;
            MaximumMaxDischargeCurrentAmpere = maximumMaxDischargeCurrentAmpere;
            MinimumWorkPowerModeWatts = minimumWorkPowerModeWatts;
            MaximumWorkPowerModeWatts = maximumWorkPowerModeWatts;
            MinSiteExportPowerSoftW = minSiteExportPowerSoftW;
            MinimumSiteExportWatts = minimumSiteExportWatts;
            MaximumSiteExportWatts = maximumSiteExportWatts;
            MinSiteExportPowerHardW = minSiteExportPowerHardW;
            MaxSiteExportPowerHardW = maxSiteExportPowerHardW;
            MinSiteGenerationPowerSoftVA = minSiteGenerationPowerSoftVA;
            MaxSiteGenerationPowerSoftVA = maxSiteGenerationPowerSoftVA;
            MinSiteGenerationPowerHardVA = minSiteGenerationPowerHardVA;
            MaxSiteGenerationPowerHardVA = maxSiteGenerationPowerHardVA;
            MaxLaggingPowerFactor = maxLaggingPowerFactor;
            MaxLeadingPowerFactor = maxLeadingPowerFactor;
            MinOnGridSoCLimit = minOnGridSoCLimit;
            MaxOnGridSoCLimit = maxOnGridSoCLimit;
            MinOffGridSoCLimit = minOffGridSoCLimit;
            MaxOffGridSoCLimit = maxOffGridSoCLimit;

            // The smart-load trigger bounds and the feature flags below are plain copies like the
            // limits above, with no derived values.
            MinSmartLoadControlTriggerPowerW = minSmartLoadControlTriggerPowerW;
            MaxSmartLoadControlTriggerPowerW = maxSmartLoadControlTriggerPowerW;
            FirstRelayConfigurable = firstRelayConfigurable;
            HasShadowScanFeature = hasShadowScanFeature;
            CanToggleMeasuringThirdPartyInverter = canToggleMeasuringThirdPartyInverter;
            SupportsConnectedPV = supportsConnectedPV;
            SupportsDredSubscribed = supportsDredSubscribed;
        }

        public ushort ArmVersion { get; }

        /// <summary>
        /// Alias for the superclass HardwareModel so that we can use ProductModel to
        /// refer to the model of the firmware.
        /// </summary>
        public HardwareModel ProductModel => HardwareModel;

        public int MaximumExportPowerInWatts { get; }

        public int MinimumExportPowerInWatts { get; }

        public int MaxInverterExportPowerPlateRatingW { get; }
        public int MaxInverterImportPowerPlateRatingW { get; }

        public Watt MinSiteExportPowerSoftW { get; }
        public int MinimumSiteExportWatts { get; }

        public int MaximumSiteExportWatts { get; }

        public Watt MinSiteExportPowerHardW { get; }
        public Watt MaxSiteExportPowerHardW { get; }

        public VoltAmps MinSiteGenerationPowerSoftVA { get; }
        public VoltAmps MaxSiteGenerationPowerSoftVA { get; }

        public VoltAmps MinSiteGenerationPowerHardVA { get; }
        public VoltAmps MaxSiteGenerationPowerHardVA { get; }

        public decimal MaxLaggingPowerFactor { get; }
        public decimal MaxLeadingPowerFactor { get; }

        public int MinOnGridSoCLimit { get; }
        public int MaxOnGridSoCLimit { get; }

        public int MinOffGridSoCLimit { get; }
        public int MaxOffGridSoCLimit { get; }

        public Watt MinSmartLoadControlTriggerPowerW { get; }
        public Watt MaxSmartLoadControlTriggerPowerW { get; }

        public int MaximumBatteryChargePowerInWatts { get; }

        public int MaximumBatteryDischargePowerInWatts { get; }

        public int MinimumBatteryCount { get; }
        public int MaximumBatteryCount { get; }

        public int MinimumMaxChargeCurrentAmpere { get; }

        public int MaximumMaxChargeCurrentAmpere { get; }

        public int MinimumMaxDischargeCurrentAmpere { get; }

        public int MaximumMaxDischargeCurrentAmpere { get; }

        public int MinimumWorkPowerModeWatts { get; }
        public int MaximumWorkPowerModeWatts { get; }
        /// <summary>
        /// Fixed at 4000 for every model; no constructor argument changes it.
        /// </summary>
        public int MaximumGroupDisplayExportPowerInWatts => 4000;

        public bool FirstRelayConfigurable { get; }

        public bool HasShadowScanFeature { get; }

        public bool CanToggleMeasuringThirdPartyInverter { get; }

        public bool SupportsConnectedPV { get; }

        public bool SupportsDredSubscribed { get;  }

        /// <summary>
        /// Walks two attribute lookups: the model's ModelAttribute gives a SettingsType, whose
        /// SettingsTypeAttribute supplies IsSettingsV2. If either lookup yields null, the ?? throws
        /// with a "SettingsType missing" message, even when it was the ModelAttribute that was
        /// absent. The lookups repeat on each access.
        /// </summary>
        public bool IsSettingsV2 => HardwareModel.GetAttributeOrNull<ModelAttribute>()?.SettingsType.GetAttributeOrNull<SettingsTypeAttribute>()?.IsSettingsV2 ?? throw new Exception($"SettingsType missing for {HardwareModel}");

        /// <summary>
        /// Throws when the model has no ModelAttribute; otherwise it reports that attribute's
        /// IsEMSPro flag as the GEN3 answer.
        /// </summary>
        public bool IsGEN3 => (HardwareModel.GetAttributeOrNull<ModelAttribute>() ?? throw new Exception($"ModelAttribute missing for {HardwareModel}")).IsEMSPro;

        /// <summary>
        /// IsGEN3 is tested first, and IsSettingsV2 is read only when it is false. A GEN3 model
        /// without a SettingsTypeAttribute therefore still gets the GEN3 ids without throwing. A
        /// non-GEN3 V2 model gets the SI ids; every other model gets the Ross ids.
        /// </summary>
        public GridProfileSettingIds GetGridProfileSettingIds() => IsGEN3 ? GridProfileSettingIds.GEN3GridProfileSettingIds :
                                                                (IsSettingsV2 ? GridProfileSettingIds.SIGridProfileSettingIds : GridProfileSettingIds.RossGridProfileSettingIds);

        /// <summary>
        /// Computes Q = sqrt((1 − pf²) · S²) from the lagging factor and the soft generation
        /// maximum. For example, pf 0.8 and S 5000 give (1 − 0.64) · 25,000,000 = 9,000,000, whose
        /// square root is 3000. The math runs in double and is cast to VoltAmpsReactive at the end.
        /// A factor above 1 makes the radicand negative, and Math.Sqrt then returns NaN.
        /// </summary>
        public VoltAmpsReactive GetMaxLaggingReactivePower()
        {
            return (VoltAmpsReactive)Math.Sqrt(
                (1 - Math.Pow(MaxLaggingPowerFactor.AsDouble(decimal.One), 2) ) *
                Math.Pow(MaxSiteGenerationPowerSoftVA.AsDouble((VoltAmps)decimal.One), 2)
                );
        }

        /// <summary>
        /// Uses the same formula as the lagging case but with MaxLeadingPowerFactor. Both methods
        /// scale the soft generation maximum, not the hard one, so for equal factors they return
        /// equal values.
        /// </summary>
        public VoltAmpsReactive GetMaxLeadingReactivePower()
        {
            return (VoltAmpsReactive)Math.Sqrt(
                (1 - Math.Pow(MaxLeadingPowerFactor.AsDouble(decimal.One), 2) ) *
                Math.Pow(MaxSiteGenerationPowerSoftVA.AsDouble((VoltAmps)decimal.One), 2)
                );
        }
    }
}
