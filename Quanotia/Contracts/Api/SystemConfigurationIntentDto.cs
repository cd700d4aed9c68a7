/*
 * Gathers everything shown for one system configuration into a single object: customer,
 * installation, installation photos and latest meter check. It also carries the device settings
 * intent, system config, grid profile name and twin version. On top of these it holds the current
 * setting values keyed by UniversalSettingId and, optionally, the Csip Dnsp options, communication
 * module info and meter communication info. Everything is set through the constructor, and every
 * property except Installation is get-only.
 */
using System.Collections.Generic;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Api
{
    public class SystemConfigurationIntentDto
    {
        /// <summary>
        /// The last three arguments default to null, so a caller that leaves them out gets null for
        /// the Csip Dnsp options and the module and meter info.
        /// </summary>
        public SystemConfigurationIntentDto(CustomerInfoDto customer
            , InstallationInfoDto installation
            , PhotoSummaryDto installationPhoto
            , MeterCheckDto latestMeterCheck
            , DeviceSettingsIntent intent
            , SystemConfigDto systemConfig
            , string gridProfileName
            , TwinVersionDto? twinVersionInfo
            , IDictionary<UniversalSettingId, UniversalSettingValueDto> settingValues
            , List<CsipDnspDetailsDto> csipDnspOptions = null
            , CommunicationModuleInfoDto communicationModuleInfo = null
            , MeterCommunicationInfoDto meterCommunicationInfo = null)
        {
            InstallationPhoto = installationPhoto;
            Customer = customer;
            Installation = installation;
            LatestMeterCheck = latestMeterCheck;
            Intent = intent;
            SystemConfig = systemConfig;
            GridProfileName = gridProfileName;
            TwinVersionInfo = twinVersionInfo;
            // The dictionary is kept by reference, and lookups on it use UniversalSettingId as the
            // key.
            SettingValues = settingValues;
            CsipDnspOptions = csipDnspOptions;
            CommunicationModuleInfo = communicationModuleInfo;
            MeterCommunicationInfo = meterCommunicationInfo;
        }

        public CustomerInfoDto Customer { get; }
        /// <summary>
        /// This is the only property with a setter, so the installation can be replaced after
        /// construction.
        /// </summary>
        public InstallationInfoDto Installation { get; set; }
        public MeterCheckDto LatestMeterCheck { get; }
        public DeviceSettingsIntent Intent { get; }
        public string GridProfileName { get; }
        public TwinVersionDto? TwinVersionInfo { get; }
        public IDictionary<UniversalSettingId, UniversalSettingValueDto> SettingValues { get; }

        public PhotoSummaryDto InstallationPhoto { get; }

        public SystemConfigDto SystemConfig { get; }
        public CommunicationModuleInfoDto CommunicationModuleInfo { get; }

        public MeterCommunicationInfoDto MeterCommunicationInfo { get; }

        public List<CsipDnspDetailsDto> CsipDnspOptions { get; }
    }
}
