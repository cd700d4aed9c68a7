/*
 * Shared request body for creating an operating envelope: an optional event id, a nullable start
 * and end time, and five nullable power limits. BasicValidate checks these fields against a
 * caller-supplied nowUtc and returns the first failing message, or null if all checks pass.
 */
using System;

namespace Quanotia.Public.Api.OperatingEnvelope

{
    public class CreateOperatingEnvelopeBaseRequestDto

    {
        public CreateOperatingEnvelopeBaseRequestDto(
            string eventId,
            DateTime? startAtUtc,
            DateTime? endAtUtc,
            int? maxImportPowerW,
            int? maxExportPowerW,
            int? maxDischargePowerW,
            int? maxChargePowerW,
            int? maxGenerationPowerVA
        )
        {
            EventId = eventId;
            StartAtUtc = startAtUtc;
            EndAtUtc = endAtUtc;
            MaxImportPowerW = maxImportPowerW;
            MaxExportPowerW = maxExportPowerW;
            MaxDischargePowerW = maxDischargePowerW;
            MaxChargePowerW = maxChargePowerW;
            MaxGenerationPowerVA = maxGenerationPowerVA;
        }

        public string EventId { get; }
        public DateTime? StartAtUtc { get; }
        public DateTime? EndAtUtc { get; }
        public int? MaxImportPowerW { get; }
        public int? MaxExportPowerW { get; }
        public int? MaxDischargePowerW { get; }
        public int? MaxChargePowerW { get; }
        public int? MaxGenerationPowerVA { get; }


        /// <summary>
        /// The checks run in a fixed order, and only the first failure is reported. For example,
        /// with both StartAtUtc and EndAtUtc null, the result is "Missing 'StartAtUtc'". Passing
        /// nowUtc in, rather than reading the clock, keeps the result repeatable.
        /// </summary>
        public string BasicValidate(DateTime nowUtc)
        {
            if (StartAtUtc == null)
                return "Missing 'StartAtUtc'";

            // The start may lie up to one day before nowUtc. For example, a start 20 hours before
            // nowUtc passes and one 30 hours before fails. Exactly 24 hours before also passes,
            // because the comparison is strict.
            if (StartAtUtc < nowUtc.AddDays(-1))
                return "Start time cannot be so far in the past: 'StartAtUtc'";

            if (EndAtUtc == null)
                return "Missing 'EndAtUtc'";

            // An end equal to nowUtc passes, and only an end strictly earlier fails.
            if (EndAtUtc < nowUtc)
                return "End time cannot be in the past: EndAtUtc";

            // At least one limit must be set. Any single non-null limit, including 0, satisfies
            // this check.
            if (MaxExportPowerW == null && MaxImportPowerW == null &&
               MaxChargePowerW == null && MaxDischargePowerW == null &&
               MaxGenerationPowerVA == null)
                return $"At least one of the following fields needs to be provided: MaxImportPowerW, MaxExportPowerW, MaxDischargePowerW, MaxChargePowerW, MaxGenerationPowerVA";

            // A null EventId is accepted. Only strings longer than 128 characters fail, so exactly
            // 128 passes.
            if (EventId is object && EventId.Length > 128)
                return "Max length for event id is 128 characters";

            return null;
        }
    }
}
