/*
 * Groups a site's coordinator device entries with validation errors and warnings collected for
 * them.
 */
using System.Collections.Generic;

namespace Quanotia.Data
{
    public class SiteCoordinatorConfiguration
    {
        public SiteCoordinatorConfiguration(string siteId, List<SiteCoordinatorData> deviceConfiguration)
        {
            DeviceConfiguration = deviceConfiguration;
            SiteId = siteId;
        }
        public List<SiteCoordinatorData> DeviceConfiguration { get; }
        public string SiteId { get; private set; }
        public List<string> Errors { get; set; }
        /// <summary>
        /// A null Errors list counts as zero errors, so a new instance is valid until Errors is
        /// assigned a non-empty list.
        /// </summary>
        public bool IsValid => (Errors?.Count ?? 0) == 0;
        public List<string> Warnings { get; set; }
    }
}
