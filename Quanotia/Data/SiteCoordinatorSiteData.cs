/*
 * Per-device site details for the site coordinator: connection state, version, model, manufacture
 * data, site role and grid-tie flag.
 */
using Quanotia.Contracts.Product;
using System;

namespace Quanotia.Data
{
    public class SiteCoordinatorSiteData
    {        
        public string SerialNumber         {get;set;}
        public bool? IsConnected { get; set; }
        /// <summary>
        /// Holds a System.Version, unlike the RossVersion value computed in SiteCoordinatorData.
        /// </summary>
        public Version RossVersion { get; set; }
        public string Model { get; set; }
        public DateTime? ManufactureDate { get; set; }
        public int? ManufactureSerialNumber { get; set; }
        public string SiteRole { get; set; }
        public bool IsGridTie { get; set; }
        public string SiteId { get; set; }
    }
}
