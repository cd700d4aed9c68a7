/*
 * Carries a product registration request. The serial number, installation address and new owner id
 * carry Required attributes for data-annotation validation; panel details, connection point,
 * install start instant and phase settings are optional.
 */
using Quanotia.Contracts.Api;
using Quanotia.Dashboard;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Data.Models
{
    public class ProductRegistration2DTO
    {
        [Required]
        public string SerialNumber { get; set; }

        [Required]
        public AddressDto InstallationAddress { get; set; }

        [Required]
        public string NewOwnerId { get; set; }

        public string SolarPanelManufacturer { get; set; }

        public string SolarPanelType { get; set; }

        public List<SolarPanel> SolarPanels { get; set; }

        public string ConnectionPointIdentifier { get; set; }

        public bool ConnectionPointIdentifierOptOut { get; set; }

        /// <summary>
        /// A nullable NodaTime Instant, so a missing start is null rather than a default time.
        /// </summary>
        public NodaTime.Instant? InstallationStartDateUtc { get; set; }

        /// <summary>
        /// Unless the caller sets them, a registration is on-grid, phase A and standalone.
        /// </summary>
        public bool IsOffgrid { get; set; } = false;

        public Phase Phase { get; set; } = Phase.A;

        public PhaseRole PhaseRole { get; set; } = PhaseRole.Standalone;
    }
}
