/*
 * Converts nullable Instant values through Json.NET, writing a UTC DateTime or a JSON null. A null
 * token or an unparsable string reads as existingValue, which is null unless the serializer
 * supplied one.
 */
using Newtonsoft.Json;
using NodaTime;
using System;
using System.Globalization;

namespace Quanotia.Contracts.Telemetry
{
    public class NullableInstantConverter : JsonConverter<Instant?>
    {
        public override void WriteJson(JsonWriter writer, Instant? value, JsonSerializer serializer)
        {
            if (value.HasValue)
            {
                writer.WriteValue(value.Value.ToDateTimeUtc());
            }
            else
            {
                writer.WriteValue((string)null);
            }
        }

        public override Instant? ReadJson(JsonReader reader, Type objectType, Instant? existingValue,
            bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.Value != null)
            {
                if (reader.Value is DateTimeOffset)
                    return Instant.FromDateTimeOffset((DateTimeOffset)reader.Value);

                if (reader.Value is DateTime)
                {
                    var readDateTime = (DateTime)reader.Value;
                    // A DateTime of Unspecified kind is taken as already UTC rather than shifted
                    // from local time, so a value of 10:00 with no offset stays 10:00 UTC.
                    return Instant.FromDateTimeUtc(readDateTime.Kind == DateTimeKind.Unspecified
                        ? DateTime.SpecifyKind(readDateTime, DateTimeKind.Utc)
                        : readDateTime.ToUniversalTime());
                }

                var dateString = (string)reader.Value;
                // Invariant culture fixes the accepted format. AssumeUniversal reads a string
                // without an offset as UTC but returns it in local time, so ToUniversalTime turns
                // it back to UTC.
                if (DateTime.TryParse(dateString, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal,
                        out var dateTime))
                {
                    return Instant.FromDateTimeUtc(dateTime.ToUniversalTime());
                }
            }

            return existingValue;
        }
    }
}
