/*
 * Get-only record of a product's third-party agent, technology provider, consent status,
 * disconnection group, application id and inverter description, with nullable consent and ECOC
 * dates.
 */
using System;

namespace Quanotia.Data.Models
{
    public class QuanotiaProductThirdPartyDetailDto
    {
        public string SerialNumber { get; }
        public string Agent { get; }
        public string TechnologyProvider { get; }
        public string ConsentStatus { get; }
        /// <summary>
        /// The class declares no constructor or setters, so ordinary C# code cannot assign these
        /// get-only properties and they keep their default values.
        /// </summary>
        public DateTime? ConsentDate { get; }
        public string DisconnectionGroup { get; }
        public string ApplicationId { get; }
        public DateTime? EcocDate { get; }
        public string InverterDescription { get; }
    }
}
