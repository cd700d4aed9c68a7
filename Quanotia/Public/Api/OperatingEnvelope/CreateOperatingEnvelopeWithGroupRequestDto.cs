/*
 * Create request that targets a group. It adds a single Group field and leaves every other field
 * and the validation to the base class.
 */
using Quanotia.Public.Metadata;
using System;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Public.Api.OperatingEnvelope
{
    public class CreateOperatingEnvelopeWithGroupRequestDto : CreateOperatingEnvelopeBaseRequestDto
    {
        /// <summary>
        /// Forwards all arguments except group to the base constructor. BasicValidate reads only
        /// base properties, so it never checks Group.
        /// </summary>
        public CreateOperatingEnvelopeWithGroupRequestDto(string eventId, string group, DateTime? startAtUtc, DateTime? endAtUtc, int? maxImportPowerW, int? maxExportPowerW, int? maxDischargePowerW, int? maxChargePowerW, int? maxGenerationPowerVA) : base(eventId, startAtUtc, endAtUtc, maxImportPowerW, maxExportPowerW, maxDischargePowerW, maxChargePowerW, maxGenerationPowerVA)
        {
            Group = group;
        }

        public string Group { get; }
    }
}
