/*
 * Flat record of site, subscriber, address, device and installation values, all settable with no
 * checks. GetModelInfo builds a ModelInfo from the model name and firmware version.
 */
using Quanotia.Contracts.Product;
using System;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Required data for initial subscription registration.
    /// </summary>
    public class SubscriptionRegistration
    {
        public string SystemId { get; set; }

        public Guid SiteId { get; set; }

        public string SerialNumber { get; set; }

        public string PublicSiteId { get; set; }

        public string Nmi { get; set; }

        public int SubscriberId { get; set; }

        public string GooglePlaceId { get; set; }

        public string AddressLineOne { get; set; }

        public string AddressLineTwo { get; set; }

        public string Suburb { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string PostCode { get; set; }

        /// <summary>
        /// Latitude and Longitude are strings, so nothing here checks that they are numeric or in
        /// range.
        /// </summary>
        public string Latitude { get; set; }

        public string Longitude { get; set; }

        public string TimeZoneId { get; set; }

        public string ModelName { get; set; }

        public string FirmwareVersion { get; set; }

        public string DesiredSettings { get; set; }

        public string ReportedSettings { get; set; }

        public string InstallationId { get; set; }

        public string AddressId { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime InstallationStartDate { get; set; }

        /// <summary>
        /// Creates a new ModelInfo on every call, so it always uses the current ModelName and
        /// FirmwareVersion.
        /// </summary>
        public ModelInfo GetModelInfo() => new ModelInfo(ModelName, FirmwareVersion);
    }
}
