/*
 * Holds a site's internal and public ids, Nmi and a version string that ParseRossVersion turns
 * into a System.Version.
 */
using System;

namespace Quanotia.Data.Models
{
    public class SiteForEnvelopesExtended
    {
        public Guid InternalSiteId { get; set; }

        public string PublicSiteId { get; set; }

        public string Nmi { get; set; }

        public string RossVersion { get; set; }

        /// <summary>
        /// Uses System.Version.TryParse, which needs at least major and minor parts, so "2.1" gives
        /// 2.1 but "2", "abc" or null give new Version(), which is 0.0.
        /// </summary>
        public Version ParseRossVersion()
        {
            return Version.TryParse(RossVersion, out var version) ? version : new Version();
        }
    }
}
