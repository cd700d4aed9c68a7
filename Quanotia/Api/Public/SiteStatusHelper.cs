using System.Collections.Generic;
using NodaTime;
using Quanotia.Contracts.Telemetry;
using Quanotia.Data.Models;
using Quanotia.Public.Api;
using Quanotia.Utils;
using System.Linq;


namespace Quanotia.Api.Public
{
    /// <summary>
    /// Maps telemetry to a site status. Offline is checked before errors, so a stale site with
    /// errors reports Offline, not Fault.
    /// </summary>
    public static class SiteStatusHelper
    {
        /// <summary>
        /// Returns the non power status of the site.
        /// No telem => offline
        /// No recent data => offline
        /// Errors => Fault
        /// </summary>
        public static SiteStatus GetSiteStatusForInstaller(Telemetries telemetries, List<ErrorMappingModel> errorMappings,
                                                            Instant? nowUtc, Duration? howOldIsOffline)
        {
            if (telemetries == null)
                return SiteStatus.Offline; // Something really bad must have happened in collecting data.
            if (telemetries.SystemStatus == null)
                return SiteStatus.Offline; // No telemetry => offline

            // The age check runs only when both values are given; otherwise old telemetry never
            // makes the site Offline.
            if (howOldIsOffline != null && nowUtc != null)
            {
                // The telemetry date is treated as UTC whatever its Kind, so a local-time value
                // would be read as UTC, not converted.
                var timeOfTelem = Instant.FromDateTimeUtc(System.DateTime.SpecifyKind(telemetries.SystemStatus.Date, System.DateTimeKind.Utc));
                Duration? telemAge = nowUtc - timeOfTelem;
                // Strictly greater: telemetry exactly howOldIsOffline old still counts as recent.
                // With a 15 minute limit, 15:00 old is not offline but 15:01 is.
                if (telemAge > howOldIsOffline)
                {
                    return SiteStatus.Offline; // Telemetry too old => offline
                }
            }

            // Only mappings with an installer level are used; a null mapping gives a null level
            // instead of throwing.
            var level2Errors = GetSiteStatus(telemetries, errorMappings, em => em?.LevelInstaller);
            // Errors in any energy node => Fault
            if (level2Errors != null && level2Errors.Any())
            {
                return SiteStatus.Fault;
            }

            return SiteStatus.OK;
        }
        /// <summary>
        /// This is the NON energy status of the site. i.e. does it have errors etc, 
        ///   BUT not any errors relating to the energy moving into/out of the site.
        /// </summary>
        private static List<ErrorModel> GetSiteStatus(Telemetries telemetries, List<ErrorMappingModel> errorMappings,
                                       System.Func<ErrorMappingModel,int?> getLevel)
        {
            // Returns an empty list rather than null when there is no system status, so callers
            // can call Any() without a null check.
            if (telemetries.SystemStatus == null)
            {
                return new List<ErrorModel>();
            }
            return ErrorFactory.GetErrors(ErrorModel.Serverity.Error, null, telemetries.SystemStatus, getLevel, errorMappings);

        }
    }
}
