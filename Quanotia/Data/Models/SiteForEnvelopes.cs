/*
 * Links an internal site Guid to a system id and an Nmi string.
 */
using System;

namespace Quanotia.Data.Models
{
    public class SiteForEnvelopes
    {
        public Guid SiteId { get; set; }

        public string SystemId { get; set; }

        public string Nmi { get; set; }
    }
}
