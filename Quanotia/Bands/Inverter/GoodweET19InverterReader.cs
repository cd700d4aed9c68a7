using System.Collections.Generic;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Devices.Inverter.GoodweET;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    public class GoodweET19InverterReader : GoodweET14InverterReader
    {
        /// <summary>
        /// The public constructor fixes the hardware config name to "ET19". Subclasses use the
        /// protected constructor to pass their own name.
        /// </summary>
        public GoodweET19InverterReader(IInverterBridge inverterBridge) : this("ET19", inverterBridge)
        {
        }

        protected GoodweET19InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            // These calls run after the base constructor, so they add to whatever bands the ET14
            // reader has already set up.
            InverterBridge.SetupBand<BandETR>();
            InverterBridge.SetupBand<BandETGridSafetyB>();
            InverterBridge.SetupBand<BandETInverterAnalytics>();
            InverterBridge.SetupBand<BandETGridStatus>();
            InverterBridge.SetupBand<BandETS>();

            OverrideBand<BandETH, BandETH19>();
            OverrideBand<BandETC, BandETC19>();
        }

        /// <summary>
        /// Returns the base defaults unchanged.
        /// </summary>
        public override Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            var defaults = base.GetRawInverterDefaults();
            return defaults;
        }

        /// <summary>
        /// This hook allows us to gate the readiness of the inverter, depending on pre-conditions.
        /// </summary>
        /// <returns>Whether the inverter is Ready for Settings, and why it isn't so.</returns>
        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            // With includeStale set to false, an old frame counts as absent, so the reader is not
            // ready until fresh data arrives for both bands.
            var frameR = InverterBridge.GetLatestBandDataFor<BandETR>(includeStale: false);
            var frameI = InverterBridge.GetLatestBandDataFor<BandETI>(includeStale: false);
            if (frameI == null || frameR == null)
                return (false, "No data for bands I and/or R");

            return (true, null);
        }

        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            var regularSettings = base.GetInverterEnvironmentSettings();

            var bandR = InverterBridge.GetLatestFrameFor<BandETR>(includeStale: false);
            var bandI = InverterBridge.GetLatestFrameFor<BandETI>(includeStale: false);
            // If either frame is missing, the base settings are returned without a hardware export
            // limit.
            if (bandI == null || bandR == null)
            {
                return regularSettings;
            }

            var type = Interpreter.GetFrom2Registers(bandI.Data.FeedPowerEnable, bandR.Data.HardwareFeedPowerDisable);
            var hardwareExportLimitData = TimestampedDataBuilder.FromValue(type, bandR.CreationUptime);

            var siteExportLimit = regularSettings.SiteExportLimitW;
            var shadowScan = regularSettings.IsShadowScanEnabled;
            var country = regularSettings.SafetyCountry;
            var canExport = regularSettings.DoesSiteRequireExportLimit;

            // Carries over the base values passed here and adds only the hardware export-limit
            // data.
            var newSettings = new InverterEnvironmentSettings(country, shadowScan, siteExportLimit, canExport,
                hardwareExportLimitData, regularSettings.PowerFactor, regularSettings.BattOfflineSOCUnderMin0to1, upsStdVoltType: regularSettings.UpsStdVoltType);
            return newSettings;
        }
    }
}
