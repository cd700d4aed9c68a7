/*
 * Builds the device settings view model by layering intent, identity card and explicit settings on
 * the desired and reported pair. DeviceSettingsDto adds the reported timestamp and the desired
 * version. Default assembles the default reported, desired and intent objects and leaves the rest
 * null. GetTwinVersionInfo pairs the stored desired version with the version a settings reader
 * recovers from the reported side.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.DeviceSettings;
using System;

namespace Quanotia.Contracts.ViewModels
{
    public class DeviceInfoAndSettings : DesiredAndReported
    {
        /// <summary>
        /// The parameters come reported first, then desired, and are swapped back into desired,
        /// reported order for the base constructor.
        /// </summary>
        public DeviceInfoAndSettings(
            RossReportedSettings reported,
            RossDesiredSettings desired,
            DeviceSettingsIntent intent,
            InverterIdentityCard identityCard,
            ExplicitSettings explicitSettings)
            : base(desired, reported)
        {
            Intent = intent;
            IdentityCard = identityCard;
            ExplicitSettings = explicitSettings;
        }

        public DeviceSettingsIntent Intent { get; }
        public InverterIdentityCard IdentityCard { get; }
        public ExplicitSettings ExplicitSettings { get; }
    }

    public sealed class DeviceSettingsDto : DeviceInfoAndSettings
    {
        public DeviceSettingsDto(
            RossReportedSettings reported,
            RossDesiredSettings desired,
            DeviceSettingsIntent intent,
            InverterIdentityCard identityCard,
            ExplicitSettings explicitSettings,
            DateTime? reportedLastUpdated,
            long? desiredVersion)
            : base(reported, desired, intent, identityCard, explicitSettings)
        {
            ReportedLastUpdated = reportedLastUpdated;
            DesiredVersion = desiredVersion;
        }

        /// <summary>
        /// Builds a new DTO on every read. Identity card, explicit settings, timestamp and desired
        /// version are all null.
        /// </summary>
        public static DeviceSettingsDto Default
        {
            get
            {
                var dto = new DeviceSettingsDto(
                    RossReportedSettings.Default,
                    RossDesiredSettings.Default,
                    DeviceSettingsIntent.Default,
                    null,
                    null,
                    null,
                    null
                );

                return dto;
            }
        }

        public DateTime? ReportedLastUpdated { get; }

        public long? DesiredVersion { get; }

        /// <summary>
        /// The reader is chosen by SettingsReaderProvider for this object. DesiredVersion may be
        /// null, as it is on the Default instance.
        /// </summary>
        public Api.Settings.Models.TwinVersionDto GetTwinVersionInfo()
        {
            var reportedVersion = Api.Settings.Readers.SettingsReaderProvider.Get(this).GetVersionOfCorrespondingDesiredFromReported();

            return new Api.Settings.Models.TwinVersionDto(DesiredVersion, reportedVersion);
        }
    }
}
