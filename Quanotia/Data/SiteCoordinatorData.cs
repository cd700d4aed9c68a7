/*
 * Per-device fields for the site coordinator mapping, plus two computed values derived from the
 * stored strings.
 */
using Quanotia.Utils;
using System;

namespace Quanotia.Data
{
    //Structure contains only the required mapping fields for SiteCoordinator API
    public class SiteCoordinatorData
    {      
        public string SerialNumber         {get;set;}
        public string Model { get; set; }
        public string CurrentRole { get; set; }
        public string Status { get; set; }
        public string Version { get; set; }
        public string Meter { get; set; }
        /// <summary>
        /// The comparison ignores case, so Meter values of "True" or "connected" give true. A null
        /// Meter is treated as empty and gives false.
        /// </summary>
        public bool IsMetered => ((Meter??"")).ToUpperInvariant() == "true".ToUpperInvariant() || ((Meter ?? "")).ToUpperInvariant() == "CONNECTED";
        public string SelectedRole { get; set; }
        /// <summary>
        /// A new RossVersion is parsed from Version on every read, so changes to Version show up
        /// immediately.
        /// </summary>
        public RossVersion RossVersion => new RossVersion(Version);
        public string SiteId { get; set; }
        public DateTime? LatestTelemetryUtc { get; set; }
        public string ComputerName { get; set; }
        public string DisplayModelName { get; set; }        
    }
}
