/*
 * Create request that targets a site id. It adds a SiteId field and relies on the base class for
 * the other fields and for BasicValidate.
 */
using Quanotia.Public.Metadata;
using System;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Public.Api.OperatingEnvelope
{
    public class CreateOperatingEnvelopeWithSiteIdRequestDto : CreateOperatingEnvelopeBaseRequestDto
    {
        /// <summary>
        /// Forwards all arguments except siteId to the base constructor. BasicValidate reads only
        /// base properties, so SiteId is never checked there.
        /// </summary>
        public CreateOperatingEnvelopeWithSiteIdRequestDto(string eventId, string siteId, DateTime? startAtUtc, DateTime? endAtUtc, int? maxImportPowerW, int? maxExportPowerW, int? maxDischargePowerW, int? maxChargePowerW, int? maxGenerationPowerVA) : base(eventId, startAtUtc, endAtUtc, maxImportPowerW, maxExportPowerW, maxDischargePowerW, maxChargePowerW, maxGenerationPowerVA)
        {
            SiteId = siteId;
        }

        public string SiteId { get; }
    }
}
