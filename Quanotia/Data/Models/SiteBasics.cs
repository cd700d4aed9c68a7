/*
 * Holds immutable identifiers for a site: an Nmi string, an internal Guid and a public string id,
 * each stored as passed.
 */
using System;

namespace Quanotia.Data.Models
{
    public class SiteBasics
    {
        public SiteBasics(
            string nmi,
            Guid internalSiteId,
            string publicSiteId)
        {
            Nmi = nmi;
            InternalSiteId = internalSiteId;
            PublicSiteId = publicSiteId;
        }

        public string Nmi { get; }
        public Guid InternalSiteId { get; }
        public string PublicSiteId { get; }
    }
}
