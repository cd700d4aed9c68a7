/*
 * Gathers product, owner, installer, group and address fields into one settable object, with the
 * address properties backing IQuanotiaAddress. ProductStatus walks the registration, pending,
 * connectivity and online flags in a fixed order. OwnerName picks a home user's full name or the
 * company name. InstallationAddress builds a fresh AddressDto with a one-line address and parsed
 * coordinates on every read.
 */
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.Site;

namespace Quanotia.Data.Models
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Combines product, owner, installer and address data, and exposes that data as an
    /// IQuanotiaAddress.
    /// </summary>
    public class ProductInfo : IQuanotiaAddress
    {
        public string SerialNumber { get; set; }
        public string ProductFriendlyName { get; set; }
        public string PublicSiteId { get; set; }
        public string Nmi { get; set; }
        public string ModelName { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? LastSystemStatusReceived { get; set; }
        public bool IsOnline { get; set; }
        public bool IsRegistered { get; set; }
        public bool IsPending { get; set; }
        public string OwnerId { get; set; }
        public string UserName { get; set; }
        public string UserSurname { get; set; }
        public string UserEmail { get; set; }
        public string UserPhone { get; set; }
        public string OriginalInstallerCompanyId { get; set; }
        public string CompanyName { get; set; }
        public string MaintainingInstallerCompanyId { get; set; }
        public string MaintainingInstallerCompanyName { get; set; }
        public string MaintainintInstallerSinceUtc { get; set; }
        public string SCCMUniqueId { get; set; }
        public DateTime? LastSCCMHeartbeat { get; set; }
        public bool IsInWarranty { get; set; }
        public bool IsSupposedToHaveInternetConnection { get; set; }
        public int? GroupId { get; set; }
        public string RossVersion { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// Checks run in order. An unregistered product is Not_Registered whatever the other flags
        /// say, and a registered pending one is Pending_Installation. A product not meant to have
        /// internet is Off_Communications even when IsOnline is true. Only after that does IsOnline
        /// choose: registered, not pending, expected online and IsOnline false gives Offline.
        /// </summary>
        public ProductStatus ProductStatus
            => IsRegistered
                ? IsPending
                    ? ProductStatus.Pending_Installation
                    : IsSupposedToHaveInternetConnection
                        ? IsOnline ? ProductStatus.Online : ProductStatus.Offline
                        : ProductStatus.Off_Communications
                : ProductStatus.Not_Registered;

        /// <summary>
        /// An unregistered product never counts as home-user owned, even when UserName is set.
        /// </summary>
        public bool IsOwnerHomeUser => IsRegistered && !string.IsNullOrEmpty(UserName);

        /// <summary>
        /// A home user gets first name, space, surname, and a null UserSurname leaves a trailing
        /// space. Otherwise it returns CompanyName, or an empty string when that is null.
        /// </summary>
        public string OwnerName => IsOwnerHomeUser ? UserName + " " + UserSurname : CompanyName ?? string.Empty;

        public string GooglePlaceId { get; set; }
        public string AddressLineOne { get; set; }
        public string AddressLineTwo { get; set; }
        public string Suburb { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostCode { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string TimeZoneId { get; set; }

        public AddressDto InstallationAddress
        {
            get
            {
                // Line one and the suburb, state and postcode part are added unconditionally, and
                // null pieces join as empty text. Example: line one A, no line two, suburb S,
                // state T, postcode P and no country gives "A, S T P".
                string fullAddress = AddressLineOne + ", ";
                if (!string.IsNullOrEmpty(AddressLineTwo))
                {
                    fullAddress += AddressLineTwo + ", ";
                }

                fullAddress += Suburb + " " + State + " " + PostCode;

                if (!string.IsNullOrEmpty(Country))
                {
                    fullAddress += ", " + Country;
                }

                // Coordinates that cannot be parsed become 0. Parsing uses the invariant culture, so
                // "12.5" gives the same result on every machine.
                decimal latitude = decimal.TryParse(Latitude, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal parsedLatitude) ? parsedLatitude : 0;
                decimal longitude = decimal.TryParse(Longitude, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal parsedLongitude) ? parsedLongitude : 0;
                // The AddressDto is rebuilt from the current fields on each read, so later changes
                // to those fields show up in the next read.
                return new AddressDto(GooglePlaceId, latitude, longitude, AddressLineOne, AddressLineTwo, Suburb, State, Country, PostCode, fullAddress, TimeZoneId);
            }
        }
        /// <summary>
        /// Set on its own and not derived from ModelName.
        /// </summary>
        public string DisplayModelName { get; set; }
    }
}
