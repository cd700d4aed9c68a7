/*
 * Answers the InverterReader queries for an inverter by reading the latest telemetry bands held by
 * the shared IInverterBridge, then adds static helpers for power-factor and Unix-time conversions.
 * The constructor registers bands BHA to BHK with the bridge, and every query then pulls one or
 * more of them back through it. Queries that need timestamps use GetLatestFrameFor, whose frame
 * carries Data, CreationUptime and TimestampUtc. The others use GetLatestBandDataFor, which
 * returns the band itself. Most queries return null, false or a stated default when a required
 * band has not arrived yet, and several pass includeStale: true so an older frame still counts.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Extensions;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Bands.Inverter
{

    public class GoodweBHInverterReader : InverterReader
    {

        /// <summary>
        /// Uses "BH" as the hardware config name passed to the base reader.
        /// </summary>
        public GoodweBHInverterReader(IInverterBridge inverterBridge) : this(hardwareConfigName: "BH", inverterBridge)
        {
        }

        /// <summary>
        /// Protected so a derived reader can pass a different hardware config name and still get
        /// the same eleven readable band registrations.
        /// </summary>
        protected GoodweBHInverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            InverterBridge.SetupBand<BandBHA>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHB>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHC>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHD>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHE>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHF>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHG>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHH>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHI>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHJ>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandBHK>(writeOnlyBand: false);
        }

        public override bool SupportHighVoltageBatteries()
        {
            return true;
        }

        /// <summary>
        /// The second tuple element is the frame's CreationUptime and the third is the frame's
        /// TimestampUtc minus the inverter's RTC time, so a frame stamped 12:00:05 carrying an RTC
        /// of 12:00:02 gives 3 seconds. If the frame or its Data is missing, all three elements are
        /// null, because lifted arithmetic on a null Instant yields null.
        /// </summary>
        public override (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData()
        {
            var rawBandData = InverterBridge.GetLatestFrameFor<BandBHB>();

            // Instant.FromDateTimeUtc expects a DateTime whose Kind is Utc.
            var rtcTime = rawBandData?.Data == null ? (NodaTime.Instant?) null : NodaTime.Instant.FromDateTimeUtc(rawBandData.Data.RTCTime);
            var instrumentUptime = rawBandData?.CreationUptime;
            var delayInMeasurement = rawBandData?.TimestampUtc - rtcTime;

            return (rtcTime, instrumentUptime, delayInMeasurement);
        }

        public override bool HasInverterComms()
        {
            // just request any data, as 100% ethstar sends these for comms
            var dataFrameB = InverterBridge.GetLatestFrameFor<BandBHB>();
            var dataFrameC = InverterBridge.GetLatestFrameFor<IBandBHC>();
            

            var dataFrameD = InverterBridge.GetLatestFrameFor<BandBHD>();
            var dataFrameE = InverterBridge.GetLatestFrameFor<BandBHE>();
            var dataFrameEF = InverterBridge.GetLatestFrameFor<BandBHF>();
            var dataFrameG = InverterBridge.GetLatestFrameFor<BandBHG>();

            var dataFrameI = InverterBridge.GetLatestFrameFor<BandBHI>();
            bool receivedMessageRecently = InverterBridge.HasRecentFrames(Duration.FromSeconds(15));

            var sufficientDataReceived = dataFrameB != null &&
                                         dataFrameC != null &&
                                         dataFrameD != null &&
                                         dataFrameE != null &&
                                         dataFrameEF != null &&
                                         dataFrameG != null &&
                                         dataFrameI != null;

            return receivedMessageRecently && sufficientDataReceived;
        }

        /// <summary>
        /// When ready, the reason element is null. Callers should read it only when Ready is false.
        /// </summary>
        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            // bands b,e,g,i are required to get and set settings.
            var rawBandDataB = InverterBridge.GetLatestBandDataFor<BandBHB>();
            var rawBandDataE = InverterBridge.GetLatestBandDataFor<BandBHE>();
            var rawBandDataG = InverterBridge.GetLatestBandDataFor<BandBHG>();
            var rawBandDataI = InverterBridge.GetLatestBandDataFor<BandBHI>();

            var sufficientDataReceived =
                rawBandDataB != null &&
                rawBandDataE != null &&
                rawBandDataG != null && 
                rawBandDataI != null;

            if (!sufficientDataReceived)
            {
                return (success: false, failureMessage: "No data for required bands B,E,G, and I");
            }

            return (success: true, failureMessage: null);
        }

        /// <summary>
        /// Returns null until band G has arrived.
        /// </summary>
        public override decimal? GetGoodwePowerFactorFromRPControlValue()
        {
            var rawBandDataG = InverterBridge.GetLatestBandDataFor<BandBHG>();
            return rawBandDataG?.FixedPowerFactor;
        }

        /// <summary>
        /// Each setting is wrapped with the CreationUptime of the frame it came from, so settings
        /// from different bands can carry different ages. A setting is null when its band has no
        /// frame yet.
        /// </summary>
        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            var rawBandDataB = InverterBridge.GetLatestFrameFor<BandBHB>();
            var rawBandDataE = InverterBridge.GetLatestFrameFor<BandBHE>();
            var rawBandDataI = InverterBridge.GetLatestFrameFor<BandBHI>();
            var rawBandDataF = InverterBridge.GetLatestFrameFor<BandBHF>();
            var rawBandDataG = InverterBridge.GetLatestFrameFor<BandBHG>();

            var country = rawBandDataB == null ? (TimestampedData<Country>?)null : TimestampedDataBuilder.FromValue(rawBandDataB.Data.SafetyCountry, creationUptime: rawBandDataB.CreationUptime);
            var enableShadowMpptValue = rawBandDataE == null ? (TimestampedData<bool>?)null : TimestampedDataBuilder.FromValue(rawBandDataE.Data.EnableMPPT4Shadow, creationUptime: rawBandDataE.CreationUptime);
            var bidirectionalFeedinEnable = rawBandDataI == null ? (TimestampedData<bool>?)null : TimestampedDataBuilder.FromValue(rawBandDataI.Data.FeedPowerEnable, creationUptime: rawBandDataI.CreationUptime);
            var exportDefaultPower = rawBandDataI == null ? (TimestampedData<Watt>?)null : TimestampedDataBuilder.FromValue(rawBandDataI.Data.FeedPowerPara, creationUptime: rawBandDataI.CreationUptime);
            // Always null: no band read here supplies the export limit type.
            var bidirectionalFeedinEnableType = default(TimestampedData<GoodWeSiteExportLimitType>?);
            var rpControlValue = rawBandDataG == null ? (TimestampedData<decimal>?)null : TimestampedDataBuilder.FromValue(rawBandDataG.Data.FixedPowerFactor, rawBandDataG.CreationUptime);
            // Band F's BattOfflineSOCUnderMin is passed on as battOfflineSOCUnderMin0to1.
            var batteryFaultTimer = rawBandDataF == null ? (TimestampedData<decimal>?)null : TimestampedDataBuilder.FromValue(rawBandDataF.Data.BattOfflineSOCUnderMin, rawBandDataF.CreationUptime);
            var batteryBatVoltValue = rawBandDataE == null ? default(TimestampedData<UpsStdVoltType>?) : TimestampedDataBuilder.FromValue(rawBandDataE.Data.UpsStdVoltType, creationUptime: rawBandDataE.CreationUptime);

            return new InverterEnvironmentSettings(safetyCountry: country,
                isShadowScanEnabled: enableShadowMpptValue,
                siteExportLimitW: exportDefaultPower,
                doesSiteRequireExportLimit: bidirectionalFeedinEnable,
                siteExportLimitType: bidirectionalFeedinEnableType,
                powerFactor: rpControlValue,
                battOfflineSOCUnderMin0to1: batteryFaultTimer,
                upsStdVoltType: batteryBatVoltValue);
        }

        public override bool HasRequiredBatteryDataLoaded()
        {
            return InverterBridge.GetLatestBandDataFor<BandBHB>() != null
                && InverterBridge.GetLatestBandDataFor<BandBHD>() != null
                && InverterBridge.GetLatestBandDataFor<BandBHI>() != null;
        }

        /// <summary>
        /// Loss and Fault both count as disconnected. Any other grid mode, or no band B data,
        /// returns false.
        /// </summary>
        public override bool IsGridDisconnected()
        {
            var rawBandDataB = InverterBridge.GetLatestBandDataFor<BandBHB>();

            return (rawBandDataB != null && rawBandDataB.GridMode == GridMode.Loss) ||
                    (rawBandDataB != null && rawBandDataB.GridMode == GridMode.Fault);
        }

        public override bool HasGroundFault()
        {
            var hasGroundFault = false;
            // The four bits are distinct, so XOR gives the same mask as OR: 0x10 + 0x40 + 0x400 +
            // 0x40000 = 0x40450.
            const uint checkBits = ((1 << 4) ^
                                    (1 << 6) ^
                                    (1 << 10) ^                 //Bus 2 voltage too low
                                    (1 << 18));                 //Pv Over current
            var rawBandDataB = InverterBridge.GetLatestBandDataFor<BandBHB>();
            // Any one masked bit is enough. An ErrorMessage of 0x400 gives true, while 0x20 (bit
            // 5) gives false.
            if (rawBandDataB != null && ((uint)rawBandDataB.ErrorMessage & checkBits) != 0)
            {
                hasGroundFault = true;
            }

            return hasGroundFault;

        }

        /// <summary>
        /// Always null for this reader.
        /// </summary>
        public override TimeSpan? GetBatteryActivePeriod()
        {
            //not available on inverters prior to 4.04
            return null;
        }

        public override bool HasKeepBatteryVoltageOn()
        {
            var rawBandDataI = InverterBridge.GetLatestBandDataFor<BandBHI>();
            return rawBandDataI?.DCVoltOutputKeepBattVoltOn ?? true; // if we don't know assume it's ok (v143+ only)
        }

        public override bool IsBatteryDischarging()
        {
            var rawBandDataB = InverterBridge.GetLatestBandDataFor<BandBHB>();
            // Comparing a null band to BattMode.Discharging yields false, so missing data reads as
            // not discharging.
            return rawBandDataB?.BatteryMode == BattMode.Discharging;
        }

        /// <summary>
        /// A new dictionary is built on each call. Each key is a display name with its register
        /// address, and each value names the band property path ("BandBHx.Property"), the default
        /// as a string, how the string is parsed, and when it is applied. TimeSpan defaults use
        /// hh:mm:ss, so "00:10:00" is ten minutes. Because a collection initializer calls Add, a
        /// duplicated key would throw ArgumentException at runtime.
        /// </summary>
        public override Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            var inverterDefaults = new Dictionary<string, ManagedInverterSettingDesired>
            {
                { "RS485ModbusBaudrate (0xB04C)", ManagedInverterSetting.BuildInverterDefault("BandBHK.RS485ModbusBaudrate", "9600", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised) },
                { "IsoLimit (0xB0BD)", ManagedInverterSetting.BuildInverterDefault("BandBHE.IsoLimit", "10000", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised) },
                { "LVRT (0xB0BE)", ManagedInverterSetting.BuildInverterDefault("BandBHE.LVRT", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised) },
                { "Islanding (0xB0BF)", ManagedInverterSetting.BuildInverterDefault("BandBHE.Islanding", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised) },
                // Vpv_start
                { "LowestFeedingVoltageofPV (0xB0C2)", ManagedInverterSetting.BuildInverterDefault("BandBHE.LowestFeedingVoltageofPV", "210.0", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised) },
                // Backup
                { "BackUpEnable (0xB0C4)", ManagedInverterSetting.BuildInverterDefault("BandBHE.BackUpEnable", "true", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised) },
                { "AutoStartBackup (0xB0C5)", ManagedInverterSetting.BuildInverterDefault("BandBHE.AutoStartBackup", "true", InverterSettingValueType.Boolean, InverterSettingExecutionType.StartUp) },
                { "BackupStartDly (0xB0C8)", ManagedInverterSetting.BuildInverterDefault("BandBHE.BackupStartDly", "00:10:00", InverterSettingValueType.TimeSpan, InverterSettingExecutionType.Synchronised) },
                { "Backupoverloaddelay (0xB0CC)", ManagedInverterSetting.BuildInverterDefault("BandBHE.Backupoverloaddelay", "00:00:01", InverterSettingValueType.TimeSpan, InverterSettingExecutionType.Synchronised) },
                { "ThreePhaseUnbalancedoutput (0xB0D0)", ManagedInverterSetting.BuildInverterDefault("BandBHE.ThreePhaseUnbalancedoutput", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised) },
                { "HighImpMode (0xB0D2)", ManagedInverterSetting.BuildInverterDefault("BandBHE.HighImpMode", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised) },
                // Epps - hybrid only
                { "DREDcmd (0xB79F)", ManagedInverterSetting.BuildInverterDefault("BandBHH.DREDcmd", "0", InverterSettingValueType.Numeric, InverterSettingExecutionType.OneTime) },
                // Epps - hybrid only
                { "DredOffGridCheck (0xB7A2)", ManagedInverterSetting.BuildInverterDefault("BandBHH.DredOffGridCheck", "true", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised) },
                { "StopSocProtect (0xB98C)", ManagedInverterSetting.BuildInverterDefault("BandBHI.StopSocProtect", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised) },
                { "DCVoltOutputKeepBattVoltOn (0xB992)", ManagedInverterSetting.BuildInverterDefault("BandBHI.DCVoltOutputKeepBattVoltOn", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised) },
                { "BatBMSCurrLmtCoff (0xB999)", ManagedInverterSetting.BuildInverterDefault("BandBHI.BatBMSCurrLmtCoff", "1", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised) },
                { "BMSProtocolCode (0xB99A)", ManagedInverterSetting.BuildInverterDefault("BandBHI.BMSProtocolCode", "EMSBattery", InverterSettingValueType.Enum, InverterSettingExecutionType.Synchronised) },
                // Only used for high voltage inverters
                { "ClearAllEconomicData (0xB9AD)", ManagedInverterSetting.BuildInverterDefault("BandBHI.ClearAllEconomicData", "true", InverterSettingValueType.Boolean, InverterSettingExecutionType.OneTime) },
                // Battery Offline
                { "BattSOCUnderMin (0xB12C)", ManagedInverterSetting.BuildInverterDefault("BandBHF.BattSOCUnderMin", "0.2", InverterSettingValueType.Numeric, InverterSettingExecutionType.OneTime) },
                { "BattOfflineSOCUnderMin (0xB12E)", ManagedInverterSetting.BuildInverterDefault("BandBHF.BattOfflineSOCUnderMin", "0.01", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised) },
                { "CommsTimeout (0xB7A4)", ManagedInverterSetting.BuildInverterDefault("BandBHH.CommsTimeout", "00:01:30", InverterSettingValueType.TimeSpan, InverterSettingExecutionType.Synchronised) },
            };
            return inverterDefaults;
        }

        /// <summary>
        /// Returns null only when no band B data exists at all, stale included. Otherwise it is
        /// true if any one of the three backup load voltages passes
        /// GridStateHelper.IsActiveAustralia.
        /// </summary>
        public override bool? IsAnyBackupCircuitActiveVeryRecently()
        {
            var telemetryData = InverterBridge.GetLatestBandDataFor<BandBHB>(includeStale: true);

            if (telemetryData == null)
            {
                return null;
            }

            return GridStateHelper.IsActiveAustralia(telemetryData.BackUpVloadL1)
                   || GridStateHelper.IsActiveAustralia(telemetryData.BackUpVloadL2)
                   || GridStateHelper.IsActiveAustralia(telemetryData.BackUpVloadL3);
        }

        /// <summary>
        /// Sums the three phase backup load powers from one frame and pairs the total with that
        /// frame's CreationUptime. For example, 300 W, 0 W and 150 W give 450 W.
        /// </summary>
        public override (Duration, Watt)? GetTotalBackupCircuitPower()
        {
            var telemetryData = InverterBridge.GetLatestFrameFor<BandBHB>(includeStale: true);

            if (telemetryData == null)
            {
                return null;
            }

            var dischargeWatts = telemetryData.Data.BackUpPloadL1 + telemetryData.Data.BackUpPloadL2 + telemetryData.Data.BackUpPloadL3;

            return (telemetryData.CreationUptime, dischargeWatts);
        }

        /// <summary>
        /// Sums the four PV input powers from a single frame, so every part of the total shares one
        /// CreationUptime.
        /// </summary>
        public override (Duration, Watt)? GetTotalPVGenerationPower()
        {
            var telemetryData = InverterBridge.GetLatestFrameFor<BandBHB>(includeStale: true);

            if (telemetryData == null)
            {
                return null;
            }

            var pvWatts = telemetryData.Data.Ppv1 + telemetryData.Data.Ppv2 + telemetryData.Data.Ppv3 + telemetryData.Data.Ppv4;

            return (telemetryData.CreationUptime, pvWatts);
        }

        /// <summary>
        /// True if any one of the four PV inputs reports Working. All four idle gives false, and no
        /// data gives null.
        /// </summary>
        public override bool? HasAnyPV()
        {
            var telemetryData = InverterBridge.GetLatestBandDataFor<BandBHB>(includeStale: true);

            if (telemetryData == null)
            {
                return null;
            }

            return telemetryData.PV1Mode == PvMode.Working
                   || telemetryData.PV2Mode == PvMode.Working
                   || telemetryData.PV3Mode == PvMode.Working
                   || telemetryData.PV4Mode == PvMode.Working;
        }

        /// <summary>
        /// Flips the sign reported by the band, so a reading of -5 A is returned as 5 A.
        /// </summary>
        public override Ampere? GetBatteryCurrentPositiveIsCharging()
        {
            var telemetryData = InverterBridge.GetLatestBandDataFor<BandBHB>(includeStale: true);

            return telemetryData == null ? null : telemetryData.Ibattery * -1;
        }

        public override Volt? GetBatteryVoltageMeasuredByInverter()
        {
            var telemetryData = InverterBridge.GetLatestBandDataFor<BandBHB>(includeStale: true);

            return telemetryData?.Vbattery;
        }

        /// <summary>
        /// Always true for this reader.
        /// </summary>
        public override bool IsOuijaPotentiallyOnBackupCircuit() => true;

        /// <summary>
        /// The flags combine AC and Battery only.
        /// </summary>
        public override InverterEnergySources GetPossibleEnergySources() => InverterEnergySources.AC | InverterEnergySources.Battery;
        /// <summary>
        /// Reads stale data too, so a last-known work mode other than Fault still allows charging.
        /// Only a Fault mode or no band B data at all gives false.
        /// </summary>
        public override bool CanPossiblyChargeBatteries()
        {
            var telemetryData = InverterBridge.GetLatestBandDataFor<BandBHB>(includeStale: true);
            return telemetryData?.WorkMode switch
            {
                InverterETWorkMode.Fault => false, //applies to catastrophic fault
                null => false,//no connection
                _ => true  //everything else is AC|DC|Offline|Check|Stop|Restore|Grid_Monitor|Normal|PV_Discharge|No_Grid_Charge
            };
        }
    }

    /// <summary>
    /// Extension and static helpers that turn raw register values into domain values and back.
    /// </summary>
    public static class ConversionHelpers
    {
        /// <summary>
        /// Indicator 0 to 20 maps to a positive factor (100 - i) / 100, so 5 gives 0.95 and 20
        /// gives 0.80. Indicator 80 to 99 maps to a negative factor -i / 100, so 90 gives -0.90.
        /// Exactly 100 gives 1, and every other value (21 to 79, or above 100) gives 0.
        /// </summary>
        public static decimal ConvertToPowerFactor(this ushort powerFactorIndicator)
        {
            if (powerFactorIndicator <= 20)
                return (100 - (decimal)powerFactorIndicator) / 100;
            if (powerFactorIndicator >= 80 && powerFactorIndicator < 100)
                return ((decimal)powerFactorIndicator / 100) * -1;
            return powerFactorIndicator == 100 ? 1 : 0;
        }

        /// <summary>
        /// Inverse of ConvertToPowerFactor. A factor of -0.9 gives 90 and 0.95 gives 5, while
        /// exactly 1 gives 100, not 0, though indicator 0 also reads back as 1. The casts truncate,
        /// so 0.955 becomes 100 - 95.5 = 4.5 and then 4. Values outside both ranges, including -1,
        /// give 0, and a null input gives null.
        /// </summary>
        public static ushort? ConvertFromPowerFactor(decimal? powerFactor)
        {
            if (!powerFactor.HasValue)
                return null;

            // The negative range runs from -0.99 to -0.8 inclusive, matching indicators 80 to 99.
            if (powerFactor.Value <= -0.8m && powerFactor.Value >= -0.99m)
                return (ushort)(powerFactor.Value * -100);
            // The upper bound is exclusive, so 1 falls through to the final line.
            if (powerFactor.Value >= 0.8m && powerFactor.Value < 1)
                return (ushort)(100 - (powerFactor.Value * 100));

            return (ushort)(powerFactor.Value == 1 ? 100 : 0);
        }

        /// <summary>
        /// The value is read as seconds since the Unix epoch. The returned DateTime carries
        /// the offset's clock time with Kind Unspecified.
        /// </summary>
        public static DateTime ConvertToEpoch(uint epoch)
        {
            try
            {
                DateTimeOffset timeOffset = DateTimeOffset.FromUnixTimeSeconds(epoch);
                return timeOffset.DateTime;
            }
            catch (Exception)
            {
                // DateTime.MinValue is the value callers see when the conversion fails.
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Inverse of ConvertToEpoch. It returns seconds since the Unix epoch, or 0 if
        /// conversion throws.
        /// </summary>
        public static uint ConvertFromEpoch(DateTime now)
        {
            try
            {
                // Unspecified values are read as UTC, matching ConvertToEpoch. Local values are
                // converted from local time.
                var time = now.Kind == DateTimeKind.Unspecified ? new DateTimeOffset(now, TimeSpan.Zero) : (DateTimeOffset)now;
                // ToUnixTimeSeconds returns a long, and in the default unchecked context narrowing
                // it to uint does not throw. A time before 1970 therefore wraps to a large value
                // instead of reaching the catch.
                return (uint)time.ToUnixTimeSeconds();
            }
            catch (Exception)
            {
                // Reached when the DateTimeOffset conversion throws, for example when a Local
                // value near DateTime.MinValue or MaxValue lands outside the representable range
                // once its offset is applied.
                return 0;
            }
        }
    }

}
