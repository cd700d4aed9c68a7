/*
 * Settable product and owner record holding site, NMI, owner contact and address fields, with a
 * one-line AddressForUI text built from the address.
 */
using System;

namespace Quanotia.Data.Models
{
    public class ProductInfoAndOwner
    {
        public string SerialNumber { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? LastSystemStatusReceived { get; set; }
        public string OwnerId { get; set; }
        public string OriginalInstallerCompanyId { get; set; }
        public string FirstNameOwner { get; set; }
        public string LastNameOwner { get; set; }
        public string CompanyName { get; set; }
        public string PublicSiteId { get; set; }
        public string Nmi { get; set; }
        public Guid SiteId { get; set; }
        public string ContactOwner { get; set; }
        public string EmailOwner { get; set; }
        public string AddressLineOne { get; set; }
        public string AddressLineTwo { get; set; }
        public string Surburb { get; set; }
        public string State { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// The format depends on which lines are null. A non-null AddressLineTwo uses both lines;
        /// otherwise a non-null AddressLineOne uses line one only; otherwise the result is "Not
        /// found". Only null counts as missing, so an empty line two still takes the two-line form.
        /// Parts join with single spaces: line one A, line two null, suburb S, state T, postcode P,
        /// country C gives "A S T P C".
        /// </summary>
        public string AddressForUI
        {
            get
            {
                var address = "Not found";
                if (AddressLineTwo != null)
                {
                    address = $"{AddressLineOne} {AddressLineTwo} {Surburb} {State} {Postcode} {Country}";
                }
                else if (AddressLineOne != null)
                {
                    address = $"{AddressLineOne} {Surburb} {State} {Postcode} {Country}";
                }
                return address;
            }
        }
    }
}
