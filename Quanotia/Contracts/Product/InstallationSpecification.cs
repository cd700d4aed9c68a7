/*
 * Extends a hardware and firmware specification with installation-level flags: AC-coupled mode, a
 * flag for incorrect daily load and PV cache values, and whether a grid is required. The
 * constructor copies every limit and capability from an existing specification and chains,
 * together with the three flags, to another constructor of this class. The flag properties are
 * get-only, so only a constructor can set them.
 */
using Quanotia.Extensions;
using Quanotia.HardwareConfigurations;

namespace Quanotia.Contracts.Product
{
    public partial class InstallationSpecification : HardwareFirmwareSpecification
    {
        /// <summary>
        /// Arguments are passed by position. Their order must match the chained constructor's
        /// parameter list exactly. Many neighbouring values share a type, such as the minimum and
        /// maximum pairs, so a swap would still compile but exchange the limits. Note that
        /// HardwareModel comes first while HardwareFamily sits near the end.
        /// </summary>
        public InstallationSpecification(
            HardwareFirmwareSpecification hardandfirm,
            bool hasIncorrectLoadandPvDailyCacheValues,
            bool isInAcCoupledMode,
            bool mustHaveGrid
        )
            : this(
                hardandfirm.HardwareModel, hardandfirm.ArmVersion,
                hardandfirm.MaximumExportPowerInWatts,
                hardandfirm.MinimumExportPowerInWatts,
                hardandfirm.MaxInverterExportPowerPlateRatingW,
                hardandfirm.MaxInverterImportPowerPlateRatingW,
                hardandfirm.MaximumBatteryChargePowerInWatts,
                hardandfirm.MaximumBatteryDischargePowerInWatts,
                hardandfirm.MinimumBatteryCount,
                hardandfirm.MaximumBatteryCount,
                hardandfirm.MinimumMaxChargeCurrentAmpere,
                hardandfirm.MaximumMaxChargeCurrentAmpere,
                hardandfirm.MinimumMaxDischargeCurrentAmpere,
                hardandfirm.MaximumMaxDischargeCurrentAmpere,
                hardandfirm.MinimumWorkPowerModeWatts,
                hardandfirm.MaximumWorkPowerModeWatts,
                hardandfirm.MinSiteExportPowerSoftW,
                hardandfirm.MinimumSiteExportWatts,
                hardandfirm.MaximumSiteExportWatts,
                hardandfirm.MinSiteExportPowerHardW,
                hardandfirm.MaxSiteExportPowerHardW,
                hardandfirm.MinSiteGenerationPowerSoftVA,
                hardandfirm.MaxSiteGenerationPowerSoftVA,
                hardandfirm.MinSiteGenerationPowerHardVA,
                hardandfirm.MaxSiteGenerationPowerHardVA,
                hardandfirm.MaxLaggingPowerFactor,
                hardandfirm.MaxLeadingPowerFactor,
                hardandfirm.MinOnGridSoCLimit, hardandfirm.MaxOnGridSoCLimit, hardandfirm.MinOffGridSoCLimit, hardandfirm.MaxOffGridSoCLimit,
                hardandfirm.MinSmartLoadControlTriggerPowerW, hardandfirm.MaxSmartLoadControlTriggerPowerW,
                hardandfirm.FirstRelayConfigurable,
                hardandfirm.HasShadowScanFeature,
                hardandfirm.CanToggleMeasuringThirdPartyInverter,
                hardandfirm.HardwareFamily,
                hardandfirm.SupportsConnectedPV,
                hardandfirm.SupportsDredSubscribed,
                hasIncorrectLoadandPvDailyCacheValues,
                isInAcCoupledMode,
                mustHaveGrid
            )
        {
        }

        public bool IsInAcCoupledMode { get; }
        /// <summary>
        /// Also true for a smart battery inverter family, even when the installation is not in
        /// AC-coupled mode.
        /// </summary>
        public bool IsMeasuringThirdPartyInverter => IsInAcCoupledMode || IsSmartBatteryInverter;
        public bool HasIncorrectLoadandPvDailyCacheValues { get; }
        public bool MustHaveGrid { get; }
        /// <summary>
        /// Always true for every installation; it does not depend on any input.
        /// </summary>
        public bool HasSolar => true;
    }
}
