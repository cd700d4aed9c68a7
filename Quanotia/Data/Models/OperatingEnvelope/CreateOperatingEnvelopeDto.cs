/*
 * Adds an Nmi to the site-scoped envelope creation request. The constructor passes every other
 * argument to the base constructor and then stores the Nmi.
 */
using Quanotia.Public.Api.OperatingEnvelope;
using System;

namespace Quanotia.Data.Models.OperatingEnvelope
{
    public class CreateOperatingEnvelopeDto : CreateOperatingEnvelopeWithSiteIdRequestDto
    {
        public CreateOperatingEnvelopeDto(string eventId, string siteId, string nmi, DateTime? startAtUtc, DateTime? endAtUtc, int? maxImportPowerW, int? maxExportPowerW, int? maxDischargePowerW, int? maxChargePowerW, int? maxGenerationPowerVA)
            : base(eventId, siteId, startAtUtc, endAtUtc, maxImportPowerW, maxExportPowerW, maxDischargePowerW, maxChargePowerW, maxGenerationPowerVA)
        {
            Nmi = nmi;
        }

        /// <summary>
        /// Set only by the constructor and stored as given, including null.
        /// </summary>
        public string Nmi { get; }
    }
}
