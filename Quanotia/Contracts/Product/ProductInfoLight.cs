/*
 * Mutable, flat summary of a product's identity, ownership, installer companies, connectivity and
 * warranty state, with no behaviour.
 */
using System;
namespace Quanotia.Contracts.Product
{
    public class ProductInfoLight
    {
        public string SerialNumber { get; set; }
        /// <summary>
        /// The timestamps are nullable, so a missing date stays distinct from default(DateTime).
        /// </summary>
        public DateTime? DateCreated { get; set; }
        public DateTime? LastSystemStatusReceived { get; set; }
        public string ModelName { get; set; }
        public bool IsOnline { get; set; }
        public bool IsRegistered { get; set; }
        public bool IsPending { get; set; }
        public string OwnerId { get; set; }
        public string OriginalInstallerCompanyId { get; set; }
        public string MaintainingInstallerCompanyId { get; set; }
        public DateTime? LastSCCMHeartbeat { get; set; }
        public string SCCMUniqueId { get; set; }
        public bool IsInWarranty { get; set; }
        public bool IsSupposedToHaveInternetConnection { get; set; }
        /// <summary>
        /// Kept as a raw string. ModelInfo.ExtractRossMajorVersion accepts such a string and keeps
        /// only its major number.
        /// </summary>
        public string RossVersion { get; set; }
        public string PublicSiteId { get; set; }
        public string Nmi { get; set; }
    }
}
