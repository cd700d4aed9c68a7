/*
 * Holds eight inverter environment settings, each wrapped in TimestampedData and each nullable.
 * Values enter only through the constructor, and the setters are private, so outside code can read
 * them but not replace them afterwards.
 */
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Contracts.Telemetry;
using Quanotia.Bands;

namespace Quanotia.Contracts.DeviceSettings
{
    public class InverterEnvironmentSettings
    {
        /// <summary>
        /// Each argument is copied to its property as given, with no validation or defaults, so a
        /// null argument leaves that setting null instead of throwing.
        /// </summary>
        public InverterEnvironmentSettings(
            TimestampedData<Country>? safetyCountry,
            TimestampedData<bool>? isShadowScanEnabled,
            TimestampedData<Units.Watt>? siteExportLimitW,
            TimestampedData<bool>? doesSiteRequireExportLimit,
            TimestampedData<GoodWeSiteExportLimitType>? siteExportLimitType,
            TimestampedData<decimal>? powerFactor,
            TimestampedData<decimal>? battOfflineSOCUnderMin0to1,
            TimestampedData<UpsStdVoltType>? upsStdVoltType
        )
        {
            SafetyCountry = safetyCountry;
            IsShadowScanEnabled = isShadowScanEnabled;
            SiteExportLimitW = siteExportLimitW;
            DoesSiteRequireExportLimit = doesSiteRequireExportLimit;
            SiteExportLimitType = siteExportLimitType;
            PowerFactor = powerFactor;
            BattOfflineSOCUnderMin0to1 = battOfflineSOCUnderMin0to1;
            UpsStdVoltType = upsStdVoltType;
        }

        /// <summary>
        /// A null here means no value was passed for this setting, so callers must check before
        /// reading it.
        /// </summary>
        public TimestampedData<Country>? SafetyCountry { get; private set; }

        public TimestampedData<bool>? IsShadowScanEnabled { get; private set; }

        public TimestampedData<Units.Watt>? SiteExportLimitW { get; private set; }

        public TimestampedData<bool>? DoesSiteRequireExportLimit { get; private set; }

        public TimestampedData<GoodWeSiteExportLimitType>? SiteExportLimitType { get; private set; }

        public TimestampedData<decimal>? PowerFactor { get; private set; }

        /// <summary>
        /// No range check is made here; whatever decimal the constructor received is kept.
        /// </summary>
        public TimestampedData<decimal>? BattOfflineSOCUnderMin0to1 { get; private set; }
        
        public TimestampedData<UpsStdVoltType>? UpsStdVoltType { get; private set; }
        
    }
}
