using System.Collections.Generic;
using Quanotia.Bands;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;

namespace Quanotia.Goodwe
{
    /// <summary>
    /// Reader for the ES14 generation. It adds four bands to what the ES12 reader already sets up,
    /// and it adds the site export-limit type to the environment settings.
    /// </summary>
    public class GoodweES14InverterReader : GoodweES12InverterReader
    {
        public GoodweES14InverterReader(IInverterBridge inverterBridge) : this("ES14", inverterBridge) { }

        protected GoodweES14InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            InverterBridge.SetupBand<BandESR>(false);                     // Feed-in power disable register
            InverterBridge.SetupBand<BandESGridSafetyB>(false);           // Grid safety settings
            InverterBridge.SetupBand<BandESInverterAnalytics>(false);     // Analytics
            InverterBridge.SetupBand<BandESP>(false);                     // Energy counters
        }

        /// <summary>
        /// This override adds no defaults of its own. It returns the ES12 defaults as they are.
        /// </summary>
        public override Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            var defaults = base.GetRawInverterDefaults();

            return defaults;
        }

        public override bool HasInverterComms()
        {
            return base.HasInverterComms();
        }


        /// <summary>
        /// Settings are ready only when both band C and band R have data. Without them the
        /// export-limit type cannot be worked out, so the caller gets false and a reason.
        /// </summary>
        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            // Check Bands C and R for site export limit settings
            BandESR bandAR = InverterBridge.GetLatestBandDataFor<BandESR>(true);
            IBandESC bandC = InverterBridge.GetLatestBandDataFor<IBandESC>(true);

            if (bandC == null || bandAR == null)
            {
                return (false, "No data for bands C and/or R");
            }

            return (true, null);
        }

        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            // Start with base environment settings (safety country, shadow scan, etc.)
            InverterEnvironmentSettings baseSettings = base.GetInverterEnvironmentSettings();

            // Extract site export limit configuration from Band C and Band R
            IDataFrame<BandESR> frameAR = InverterBridge.GetLatestFrameFor<BandESR>(true);
            // Frames are fetched here rather than bare band data because the result needs a
            // frame's creation uptime as its timestamp.
            IDataFrame<IBandESC> bandCFrame = InverterBridge.GetLatestFrameFor<IBandESC>(true);

            // If we don't have data, return base settings without export limit
            if (bandCFrame == null || frameAR == null)
            {
                // When either frame is missing, the base settings are returned unchanged. The
                // inverter export limit is then whatever the base reader supplied.
                return baseSettings;
            }

            // Combine Band C FeedPowerEnable and Band R HardwareFeedPowerDisable to determine export limit type
            GoodWeSiteExportLimitType exportLimitType = Interpreter.GetFrom2Registers(
                bandCFrame.Data.FeedPowerEnable,
                frameAR.Data.HardwareFeedPowerDisable);

            // Create timestamped export limit from the frames
            TimestampedData<GoodWeSiteExportLimitType> timestampedExportLimit = TimestampedDataBuilder.FromValue(exportLimitType, frameAR.CreationUptime);

            // Return settings with export limit added
            return new InverterEnvironmentSettings(
                safetyCountry: baseSettings.SafetyCountry,
                isShadowScanEnabled: baseSettings.IsShadowScanEnabled,
                siteExportLimitW: baseSettings.SiteExportLimitW,
                doesSiteRequireExportLimit: baseSettings.DoesSiteRequireExportLimit,
                siteExportLimitType: timestampedExportLimit,
                powerFactor: baseSettings.PowerFactor,
                battOfflineSOCUnderMin0to1: baseSettings.BattOfflineSOCUnderMin0to1,
                upsStdVoltType: baseSettings.UpsStdVoltType
            );
        }
    }
}
