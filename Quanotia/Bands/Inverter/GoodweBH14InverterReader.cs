/*
 * Adapts the base BH reader to BH14 hardware: its constructor swaps band G for BandBHG14 and
 * disables band L on the bridge. The overrides then read the latest frames from the bridge to
 * decide whether communications are live, whether settings can be applied, and which environment
 * settings the inverter reports. Each setting taken from a frame carries that frame's creation
 * uptime, and a setting whose frame is absent is left null. The protected constructor lets derived
 * readers, such as the BH19 reader, reuse this setup under their own hardware configuration name.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    using Contracts.DeviceSettings.ManagedInverterSettings;

    public class GoodweBH14InverterReader : GoodweBHInverterReader
    {
        /// <summary>
        /// Uses the fixed hardware configuration name "BH14"; derived readers pass their own name
        /// through the protected constructor instead.
        /// </summary>
        public GoodweBH14InverterReader(IInverterBridge inverterBridge) : this("BH14", inverterBridge)
        {
        }

        protected GoodweBH14InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            // On this hardware band G is read as BandBHG14, so every later lookup in this class
            // asks for BandBHG14 rather than BandBHG.
            OverrideBand<BandBHG, BandBHG14>();

            // The BandBHL register is missing on BH14 inverters, not quite sure where/why it is moved
            // but it is not present, no WC, so need special paths
            InverterBridge.SetupBand<BandBHL>(false);
        }

        /// <summary>
        /// Returns the base defaults unchanged.
        /// </summary>
        public override Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            var baseRequests = base.GetRawInverterDefaults();

            return baseRequests;
        }

        /// <summary>
        /// Comms count as live only when the bridge has frames from the last 15 seconds and a
        /// latest frame exists for each of bands B, C, D, E, F, G14 and I. A single missing band
        /// makes this false even while frames are arriving.
        /// </summary>
        public override bool HasInverterComms()
        {
            var frameB = InverterBridge.GetLatestFrameFor<BandBHB>(true); // ems report
            // Band C is requested through IBandBHC, which BandBHC19 also implements, so this
            // lookup stays the same when a derived reader replaces band C.
            var frameC = InverterBridge.GetLatestFrameFor<IBandBHC>(true); // meter
            var frameD = InverterBridge.GetLatestFrameFor<BandBHD>(true); // pv detail
            var frameE = InverterBridge.GetLatestFrameFor<BandBHE>(true); // ups registers
            var frameF = InverterBridge.GetLatestFrameFor<BandBHF>(true); // battery registers
            var frameG = InverterBridge.GetLatestFrameFor<BandBHG14>(true);
            var frameI = InverterBridge.GetLatestFrameFor<BandBHI>(true);
            var hasComm = InverterBridge.HasRecentFrames(Duration.FromSeconds(15));

            var hasData = frameB != null && frameC != null && frameD != null && frameE != null && frameF != null && frameG != null && frameI != null;

            return hasComm && hasData;
        }

        /// <summary>
        /// Readiness needs data for only bands B, E, G14 and I, a smaller set than HasInverterComms
        /// uses; when ready, the waiting reason is null.
        /// </summary>
        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            var frameB = InverterBridge.GetLatestBandDataFor<BandBHB>();
            var frameE = InverterBridge.GetLatestBandDataFor<BandBHE>();
            var frameG = InverterBridge.GetLatestBandDataFor<BandBHG14>();
            var frameI = InverterBridge.GetLatestBandDataFor<BandBHI>();

            var hasData = frameB != null && frameE != null && frameG != null && frameI != null;

            if (!hasData)
            {
                return (false, "No data for required bands B,E,G, and I");
            }
            
            return (true, null);
        }

        /// <summary>
        /// Each value is wrapped with the creation uptime of the frame it came from, so values
        /// taken from different bands can carry different timestamps.
        /// </summary>
        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            var frameB = InverterBridge.GetLatestFrameFor<BandBHB>(true);
            var frameE = InverterBridge.GetLatestFrameFor<BandBHE>(true);
            var frameI = InverterBridge.GetLatestFrameFor<BandBHI>(true);
            var frameF = InverterBridge.GetLatestFrameFor<BandBHF>(true);
            var frameGHG = InverterBridge.GetLatestFrameFor<BandBHG14>(true);
            
            TimestampedData<Country>? safetyCountry = frameB == null ? null : TimestampedDataBuilder.FromValue(frameB.Data.SafetyCountry, frameB.CreationUptime);
            TimestampedData<bool>? enableMppt4Shadow = frameE == null ? null : TimestampedDataBuilder.FromValue(frameE.Data.EnableMPPT4Shadow, frameE.CreationUptime);
            TimestampedData<bool>? feedPowerEnable = frameI == null ? null : TimestampedDataBuilder.FromValue(frameI.Data.FeedPowerEnable, frameI.CreationUptime);
            TimestampedData<Watt>? feedPowerPara = frameI == null ? null : TimestampedDataBuilder.FromValue(frameI.Data.FeedPowerPara, frameI.CreationUptime);
            var hardwareFeedPowerDisable = feedPowerEnable; // hardware is same register
            var siteExportLimitType = (TimestampedData<GoodWeSiteExportLimitType>?)null;
            TimestampedData<decimal>? fixedPowerFactor = frameGHG == null ? null : TimestampedDataBuilder.FromValue(frameGHG.Data.FixedPowerFactor, frameGHG.CreationUptime);
            TimestampedData<decimal>? battOfflineSocUnderMin0To1 = frameF == null ? null : TimestampedDataBuilder.FromValue(frameF.Data.BattOfflineSOCUnderMin, frameF.CreationUptime);
            TimestampedData<UpsStdVoltType>? upsStdVoltType = frameE == null ? null : TimestampedDataBuilder.FromValue(frameE.Data.UpsStdVoltType, frameE.CreationUptime);

            return new InverterEnvironmentSettings(safetyCountry, enableMppt4Shadow, feedPowerPara, hardwareFeedPowerDisable, siteExportLimitType, fixedPowerFactor, battOfflineSocUnderMin0To1, upsStdVoltType);
        }

        /// <summary>
        /// Returns the fixed power factor from the latest BandBHG14 data, or null when there is no
        /// such data.
        /// </summary>
        public override decimal? GetGoodwePowerFactorFromRPControlValue()
        {
            var frame = InverterBridge.GetLatestBandDataFor<BandBHG14>();
            return frame?.FixedPowerFactor;
        }
    }
}
