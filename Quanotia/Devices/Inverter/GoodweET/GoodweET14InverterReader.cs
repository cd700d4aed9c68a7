/*
 * Adapts the base inverter reader to a layout whose G band is BandETG14 and which also carries the
 * L energy band. The constructor registers both bands on the shared inverter bridge. The other
 * methods then read the bridge's latest frames or band data for those bands and return null or
 * false while a band has not arrived yet.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Bands;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;

namespace Quanotia.Devices.Inverter.GoodweET
{
    public class GoodweET14InverterReader : GoodweETInverterReader
    {
        /// <summary>
        /// Uses the fixed hardware config name; the protected constructor lets subclasses pass
        /// their own name.
        /// </summary>
        public GoodweET14InverterReader(IInverterBridge inverterBridge) : this("ET14", inverterBridge)
        {
        }

        protected GoodweET14InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(
            hardwareConfigName, inverterBridge)
        {
            // Swaps the base G band for BandETG14, so the BandETG14 lookups below can find frames.
            OverrideBand<BandETG, BandETG14>();
            InverterBridge.SetupBand<BandETL>();
        }

        public override bool HasInverterComms()
        {
            var bandBFrame = InverterBridge.GetLatestFrameFor<BandETB>();
            var bandCFrame = InverterBridge.GetLatestFrameFor<IBandETC>();
            var bandDFrame = InverterBridge.GetLatestFrameFor<BandETD>();
            var bandEFrame = InverterBridge.GetLatestFrameFor<BandETE>();
            var bandFFrame = InverterBridge.GetLatestFrameFor<BandETF>();
            var bandG14Frame = InverterBridge.GetLatestFrameFor<BandETG14>();
            var bandIFrame = InverterBridge.GetLatestFrameFor<BandETI>();

            // Comms count as up only if the bridge reports frames within the last 15 seconds and
            // each of the seven bands has a latest frame. One band that never arrived keeps this
            // false even while other traffic is fresh.
            var recent = InverterBridge.HasRecentFrames(Duration.FromSeconds(15));
            var allPresent = bandBFrame != null && bandCFrame != null && bandDFrame != null && bandEFrame != null &&
                             bandFFrame != null &&
                             bandG14Frame != null && bandIFrame != null;

            return recent && allPresent;
        }

        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            var bandBFrame = InverterBridge.GetLatestBandDataFor<BandETB>();
            var bandEFrame = InverterBridge.GetLatestBandDataFor<BandETE>();
            var bandG14Frame = InverterBridge.GetLatestBandDataFor<BandETG14>();
            var bandIFrame = InverterBridge.GetLatestBandDataFor<BandETI>();

            // Readiness needs data for only B, E, G14 and I, and frame age is not checked here.
            var allPresent = bandBFrame != null && bandEFrame != null && bandG14Frame != null && bandIFrame != null;

            if (!allPresent)
                return (false, "No data for required bands B,E,H, and I");

            return (true, null);
        }

        public override decimal? GetGoodwePowerFactorFromRPControlValue()
        {
            var bandG = InverterBridge.GetLatestBandDataFor<BandETG14>();
            // Null until G14 data exists; otherwise the raw register passed through
            // ConvertToPowerFactor.
            return bandG?.FixedPowerFactor;
        }


        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            var frameB = InverterBridge.GetLatestFrameFor<BandETB>();
            var frameE = InverterBridge.GetLatestFrameFor<BandETE>();
            var frameI = InverterBridge.GetLatestFrameFor<BandETI>();
            var frameF = InverterBridge.GetLatestFrameFor<BandETF>();
            var frameG14 = InverterBridge.GetLatestFrameFor<BandETG14>();

            // Each value is null when its frame is missing, and the fifth argument is always null.
            return new InverterEnvironmentSettings(
                frameB?.ToTimestampedData(frameB.Data.SafetyCountry),
                frameE?.ToTimestampedData(frameE.Data.EnableMPPT4Shadow),
                frameI?.ToTimestampedData(frameI.Data.FeedPowerPara),
                frameI?.ToTimestampedData(frameI.Data.FeedPowerEnable),
                null,
                frameG14?.ToTimestampedData(frameG14.Data.FixedPowerFactor),
                frameF?.ToTimestampedData(frameF.Data.BattOfflineSOCUnderMin),
                frameE?.ToTimestampedData(frameE.Data.UpsStdVoltType)
            );
        }
    }
}
