/*
 * Immutable record of one time window with optional power caps, in watts or volt-amps, and an
 * event id, written to and read from JSON by Newtonsoft.Json under short keys. Deserialization
 * goes through the annotated constructor, since every property is get-only. Equality is by value
 * across all ten properties, and the hash combines those same properties in the same order, so
 * equal instances hash alike and can serve as dictionary or set keys.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    public class ConstraintInfoDto : IEquatable<ConstraintInfoDto>
    {
        /// <summary>
        /// Public so other code can use the same JSON keys as the attributes below; the remaining
        /// keys are literals written directly in their attributes.
        /// </summary>
        public const string EventIdName = "id";
        public const string MaxGenerationPowerVAName = "ge";
        public const string MaxNetworkExportPowerWName = "ne";
        public const string MaxNetworkGenerationPowerVAName = "ng";

        /// <summary>
        /// Json.NET matches each parameter to the property of the same name, case-insensitively,
        /// and reads that property's JSON key to build the object. No checks are made, so an end
        /// before the start or a negative cap is kept as given.
        /// </summary>
        [JsonConstructor]
        public ConstraintInfoDto(DateTime startAtUtc, DateTime endAtUtc,
            int? maxImportPowerW,
            int? maxExportPowerW,
            int? maxChargePowerW = null,
            int? maxDischargePowerW = null,
            int? maxGenerationPowerVA = null,
            int? maxNetworkExportPowerW = null,
            int? maxNetworkGenerationPowerVA = null,
            string eventId = ""
        )
        {
            StartAtUtc = startAtUtc;
            EndAtUtc = endAtUtc;
            MaxImportPowerW = maxImportPowerW;
            MaxExportPowerW = maxExportPowerW;
            MaxChargePowerW = maxChargePowerW;
            MaxDischargePowerW = maxDischargePowerW;
            MaxGenerationPowerVA = maxGenerationPowerVA;
            MaxNetworkExportPowerW = maxNetworkExportPowerW;
            MaxNetworkGenerationPowerVA = maxNetworkGenerationPowerVA;
            EventId = eventId;
        }

        /// <summary>
        /// Named as UTC, but the DateTime Kind is neither checked nor converted anywhere in this
        /// class.
        /// </summary>
        [JsonProperty("s")]
        public DateTime StartAtUtc { get; }

        [JsonProperty("e")]
        public DateTime EndAtUtc { get; }

        [JsonProperty("im")]
        public int? MaxImportPowerW { get; }

        [JsonProperty("ex")]
        public int? MaxExportPowerW { get; }

        [JsonProperty("ch")]
        public int? MaxChargePowerW { get; }

        [JsonProperty("ds")]
        public int? MaxDischargePowerW { get; }

        [JsonProperty(MaxGenerationPowerVAName)]
        public int? MaxGenerationPowerVA { get; }

        [JsonProperty(MaxNetworkExportPowerWName)]
        public int? MaxNetworkExportPowerW { get; }

        [JsonProperty(MaxNetworkGenerationPowerVAName)]
        public int? MaxNetworkGenerationPowerVA { get; }

        [JsonProperty(EventIdName)]
        public string EventId { get; }

        public override bool Equals(object obj)
        {
            // The == here is a reference comparison and this is never null inside an instance
            // method, so a null argument yields false.
            if (obj == null)
                return this == null;

            if (obj is ConstraintInfoDto casted)
                return Equals(casted);

            return false;
        }

        public bool Equals(ConstraintInfoDto other)
        {
            // A null cap equals only another null, so null and 0 differ. DateTime == compares
            // ticks alone, so the same clock time with a different Kind counts as equal.
            return other != null &&
                   StartAtUtc == other.StartAtUtc &&
                   EndAtUtc == other.EndAtUtc &&
                   EqualityComparer<int?>.Default.Equals(MaxImportPowerW, other.MaxImportPowerW) &&
                   EqualityComparer<int?>.Default.Equals(MaxExportPowerW, other.MaxExportPowerW) &&
                   EqualityComparer<int?>.Default.Equals(MaxChargePowerW, other.MaxChargePowerW) &&
                   EqualityComparer<int?>.Default.Equals(MaxDischargePowerW, other.MaxDischargePowerW) &&
                   EqualityComparer<int?>.Default.Equals(MaxGenerationPowerVA, other.MaxGenerationPowerVA) &&
                   EqualityComparer<int?>.Default.Equals(MaxNetworkExportPowerW, other.MaxNetworkExportPowerW) &&
                   EqualityComparer<int?>.Default.Equals(MaxNetworkGenerationPowerVA, other.MaxNetworkGenerationPowerVA) &&
                   EqualityComparer<string>.Default.Equals(EventId, other.EventId);
        }

        public override int GetHashCode()
        {
            // Start from a seed, then multiply and add each field's hash, with int overflow
            // wrapping under unchecked arithmetic; null caps and a null event id each contribute
            // 0.
            var hashCode = -1306289790;
            hashCode = hashCode * -1521134295 + StartAtUtc.GetHashCode();
            hashCode = hashCode * -1521134295 + EndAtUtc.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(MaxImportPowerW);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(MaxExportPowerW);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(MaxChargePowerW);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(MaxDischargePowerW);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(MaxGenerationPowerVA);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(MaxNetworkExportPowerW);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(MaxNetworkGenerationPowerVA);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(EventId);
            return hashCode;
        }
    }
}
