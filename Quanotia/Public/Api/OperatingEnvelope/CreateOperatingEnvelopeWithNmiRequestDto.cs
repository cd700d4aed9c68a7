/*
 * Create request that targets an Nmi. It adds an Nmi field and inherits the remaining fields and
 * validation from the base class.
 */
using Quanotia.Public.Metadata;
using System;

namespace Quanotia.Public.Api.OperatingEnvelope
{
    public class CreateOperatingEnvelopeWithNmiRequestDto : CreateOperatingEnvelopeBaseRequestDto
    {
        /// <summary>
        /// Passes everything but nmi to the base constructor. BasicValidate does not look at Nmi,
        /// so a null or empty value passes its checks.
        /// </summary>
        public CreateOperatingEnvelopeWithNmiRequestDto(string eventId, string nmi, DateTime? startAtUtc, DateTime? endAtUtc, int? maxImportPowerW, int? maxExportPowerW, int? maxDischargePowerW, int? maxChargePowerW, int? maxGenerationPowerVA) : base(eventId, startAtUtc, endAtUtc, maxImportPowerW, maxExportPowerW, maxDischargePowerW, maxChargePowerW, maxGenerationPowerVA)
        {
            Nmi = nmi;
        }

        public string Nmi { get; }
    }
}
