/*
 * Group-scoped envelope creation request: the event id, time window and power limits go to the
 * base constructor, and the group name is stored as Group.
 */
using Quanotia.Public.Api.OperatingEnvelope;
using System;

namespace Quanotia.Data.Models.OperatingEnvelope
{
    public class CreateOperatingEnvelopeGroupDto : CreateOperatingEnvelopeBaseRequestDto
    {
        public CreateOperatingEnvelopeGroupDto(string eventId, string group, DateTime? startAtUtc, DateTime? endAtUtc, int? maxImportPowerW, int? maxExportPowerW, int? maxChargePowerW, int? maxDischargePowerW, int? maxGenerationPowerVA) :
            base(eventId, startAtUtc, endAtUtc, maxImportPowerW, maxExportPowerW, maxDischargePowerW, maxChargePowerW, maxGenerationPowerVA)
        {
            Group = group;
        }

        /// <summary>
        /// Get-only, so the group cannot change after construction; null is stored as given.
        /// </summary>
        public string Group { get; }
    }
}
