/*
 * Flat transfer shape for one device in site coordinator output, naming the device by Inverter and
 * the site by PublicSiteId. Flags report warranty, communications, registration, pending and
 * online state, with the latest telemetry time.
 */
using System;

namespace Quanotia.Data
{
    public class SiteCoordinatorDataDto
    {
        public string Inverter { get; set; }
        public string Model { get; set; }
        public string CurrentRole { get; set; }
        public string Status { get; set; }
        public string Version { get; set; }
        public string Meter { get; set; }
        public string SelectedRole { get; set; }
        public bool IsInWarranty { get; set; }
        public bool OffComms { get; set; }
        public bool IsRegistered { get; set; }
        public bool IsPending { get; set; }
        public bool IsOnline { get; set; }
        public string PublicSiteId { get; set; }
        public DateTime? LatestTelemetryUtc { get; set; }
        public string ComputerName { get; set; }
        public string DisplayModelName { get; set; }
    }
}
