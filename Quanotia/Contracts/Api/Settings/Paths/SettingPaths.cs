/*
 * Base class that holds the setting paths shared by the device families. A subclass passes every
 * path to the constructor in one fixed order, and afterwards they can only be read. A family
 * without a given setting passes null for it.
 */
namespace Quanotia.Contracts.Api.Settings.Paths
{
    public class SettingPaths
    {
        /// <summary>
        /// All fifteen parameters are strings in a fixed order with no checks, so the compiler
        /// cannot catch two swapped arguments. The three relay parameters are templates with a {0}
        /// placeholder. Callers must treat any property as possibly null, since a subclass may pass
        /// null for it.
        /// </summary>
        public SettingPaths(string enableSiteExportLimitSetting, string siteExportLimitSetting, string gridProfileIdSetting, string gridProfileCorrelationIdSetting, string batteryManufacturerSetting, string batteryCountSetting, string batteryMaxChargeCurrentSetting, string batteryMaxDischargeCurrentSetting, string batteryMinSocSetting, string batteryMinOffgridSocSetting, string relayNameSettingTemplate, string relayInstalledSettingTemplate, string relayActiveSettingTemplate, string thirdPartyExportCt, string siteSetting)
        {
            EnableSiteExportLimitSetting = enableSiteExportLimitSetting;
            SiteExportLimitSetting = siteExportLimitSetting;
            GridProfileIdSetting = gridProfileIdSetting;
            GridProfileCorrelationIdSetting = gridProfileCorrelationIdSetting;
            BatteryManufacturerSetting = batteryManufacturerSetting;
            BatteryCountSetting = batteryCountSetting;
            BatteryMaxChargeCurrentSetting = batteryMaxChargeCurrentSetting;
            BatteryMaxDischargeCurrentSetting = batteryMaxDischargeCurrentSetting;
            BatteryMinSocSetting = batteryMinSocSetting;
            BatteryMinOffgridSocSetting = batteryMinOffgridSocSetting;
            RelayNameSettingTemplate = relayNameSettingTemplate;
            RelayInstalledSettingTemplate = relayInstalledSettingTemplate;
            RelayActiveSettingTemplate = relayActiveSettingTemplate;
            ThirdPartyExportCt = thirdPartyExportCt;
            SiteSetting = siteSetting;
        }
        public string EnableSiteExportLimitSetting { get; }
        public string SiteExportLimitSetting { get; }
        public string GridProfileIdSetting { get; }
        public string GridProfileCorrelationIdSetting { get; }
        public string BatteryManufacturerSetting { get; }
        public string BatteryCountSetting { get; }
        public string BatteryMaxChargeCurrentSetting { get; }
        public string BatteryMaxDischargeCurrentSetting { get; }
        public string BatteryMinSocSetting { get; }
        public string BatteryMinOffgridSocSetting { get; }
        public string RelayNameSettingTemplate { get; }
        public string RelayInstalledSettingTemplate { get; }
        public string RelayActiveSettingTemplate { get; }
        public string ThirdPartyExportCt { get; }
        public string SiteSetting { get; }
    }
}
