namespace Quanotia.Bands.Inverter
{
    using System.Collections.Generic;
    using Contracts.DeviceSettings;
    using Contracts.DeviceSettings.ManagedInverterSettings;
    using NodaTime;

    public class GoodweBH19InverterReader : GoodweBH14InverterReader
    {
        public GoodweBH19InverterReader(IInverterBridge inverterBridge) : this("BH19", inverterBridge)
        {
        }

        protected GoodweBH19InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName,
            inverterBridge)
        {
            // This runs after the BH14 constructor, so band G is already overridden and band L
            // disabled before these bands are added.
            InverterBridge.SetupBand<BandBHR>(false);
            InverterBridge.SetupBand<BandBHGridSafetyB>(false);
            InverterBridge.SetupBand<BandBHInverterAnalytics>(false);
            InverterBridge.SetupBand<BandBHGridStatus>(false);
            InverterBridge.SetupBand<BandBHS>(false);
            OverrideBand<BandBHH, BandBHH19>();
            OverrideBand<BandBHC, BandBHC19>();
        }

        public override Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            var baseRequests = base.GetRawInverterDefaults();

            return baseRequests;
        }

        /// <summary>
        /// Uses the BH14 check unchanged; band C is still found through IBandBHC after its
        /// override.
        /// </summary>
        public override bool HasInverterComms()
        {
            return base.HasInverterComms();
        }

        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            var frameR = InverterBridge.GetLatestBandDataFor<BandBHR>();
            var frameI = InverterBridge.GetLatestBandDataFor<BandBHI>();
        
            var hasData = frameI != null && frameR != null;
        
            if (!hasData)
            {
                return (false, "No data for bands I and/or R");
            }
        
            return (true, null);
        }

        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            var envSettings = base.GetInverterEnvironmentSettings();

            var frameR = InverterBridge.GetLatestFrameFor<BandBHR>(true);
            var frameI = InverterBridge.GetLatestFrameFor<BandBHI>(true);

            // Without either frame, the base result is returned as it is, with its site export
            // limit type left null.
            if (frameI == null || frameR == null)
            {
                return envSettings;
            }

            var newExportLimitType = Interpreter.GetFrom2Registers(frameI.Data.FeedPowerEnable, frameR.Data.HardwareFeedPowerDisable);
            // The combined value is stamped with band R's creation uptime, not band I's.
            var siteExportLimitType = TimestampedDataBuilder.FromValue(newExportLimitType, frameR.CreationUptime);

            // Every other field is copied from the base result.
            return new InverterEnvironmentSettings(envSettings.SafetyCountry, envSettings.IsShadowScanEnabled, envSettings.SiteExportLimitW,
                envSettings.DoesSiteRequireExportLimit, siteExportLimitType, envSettings.PowerFactor, envSettings.BattOfflineSOCUnderMin0to1,
                envSettings.UpsStdVoltType);
        }
    }
}
