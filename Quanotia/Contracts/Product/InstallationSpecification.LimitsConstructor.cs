/*
 * Gives the partial InstallationSpecification a constructor that takes the full set of hardware
 * and firmware limits plus three installation flags. Every limit argument goes unchanged, in the
 * same order, to the base constructor, which stores them. This body only sets the last three
 * flags. Many neighbouring parameters share a type (int, Watt, VoltAmps, bool), so the compiler
 * cannot catch two swapped arguments. The site export limits also switch between Watt and plain
 * int mid-run: minSiteExportPowerSoftW is Watt, the next two are int, and the hard limits are Watt
 * again. Named arguments keep calls readable and guard against misplaced values.
 */
using Quanotia.HardwareConfigurations;
using Quanotia.Units;

namespace Quanotia.Contracts.Product
{
    public partial class InstallationSpecification
    {
        /// <summary>
        /// The hardware and firmware limits in HardwareFirmwareSpecification's order, followed by
        /// the three installation flags.
        /// </summary>
        public InstallationSpecification(HardwareModel hardwareModel, ushort armVersion, int maximumExportPowerInWatts, int minimumExportPowerInWatts,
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
            bool supportsConnectedPV, bool supportsDredSubscribed,
            bool hasIncorrectLoadandPvDailyCacheValues, bool isInAcCoupledMode, bool mustHaveGrid)
            : base(hardwareModel, armVersion, maximumExportPowerInWatts, minimumExportPowerInWatts,
                maxInverterExportPowerPlateRatingW, maxInverterImportPowerPlateRatingW,
                maximumBatteryChargePowerInWatts, maximumBatteryDischargePowerInWatts,
                minimumBatteryCount, maximumBatteryCount,
                minimumMaxChargeCurrentAmpere, maximumMaxChargeCurrentAmpere,
                minimumMaxDischargeCurrentAmpere, maximumMaxDischargeCurrentAmpere,
                minimumWorkPowerModeWatts, maximumWorkPowerModeWatts,
                minSiteExportPowerSoftW, minimumSiteExportWatts, maximumSiteExportWatts, minSiteExportPowerHardW, maxSiteExportPowerHardW,
                minSiteGenerationPowerSoftVA, maxSiteGenerationPowerSoftVA, minSiteGenerationPowerHardVA, maxSiteGenerationPowerHardVA,
                maxLaggingPowerFactor, maxLeadingPowerFactor,
                minOnGridSoCLimit, maxOnGridSoCLimit, minOffGridSoCLimit, maxOffGridSoCLimit,
                minSmartLoadControlTriggerPowerW, maxSmartLoadControlTriggerPowerW, firstRelayConfigurable,
                hasShadowScanFeature, canToggleMeasuringThirdPartyInverter, hardwareFamily,
                supportsConnectedPV, supportsDredSubscribed)
        {
            // The base constructor runs before these assignments, so nothing it does can see these
            // three flags; they hold their type defaults until this point. These three are the
            // only values this body sets.
            HasIncorrectLoadandPvDailyCacheValues = hasIncorrectLoadandPvDailyCacheValues;
            IsInAcCoupledMode = isInAcCoupledMode;
            MustHaveGrid = mustHaveGrid;
        }
    }
}
