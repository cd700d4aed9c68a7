/*
 * Converts NodaTime Instant values to and from JSON through Json.NET. Writing goes through a UTC
 * DateTime, so the serializer's date format applies. Reading accepts a DateTimeOffset, DateTime or
 * string token and falls back to existingValue when none yields a date.
 */
using Newtonsoft.Json;
using NodaTime;
using System;

namespace Quanotia.Contracts.Telemetry
{
    public class InstantConverter : JsonConverter<Instant>
    {
        public override void WriteJson(JsonWriter writer, Instant value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToDateTimeUtc());
        }

        public override Instant ReadJson(JsonReader reader, Type objectType, Instant existingValue,
            bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.Value is DateTimeOffset)
                return Instant.FromDateTimeOffset((DateTimeOffset)reader.Value);

            // The reader has already parsed the token into a DateTime, which is converted to
            // universal time before being handed to FromDateTimeUtc.
            if (reader.Value is DateTime)
                return Instant.FromDateTimeUtc(((DateTime)reader.Value).ToUniversalTime());

            // The as cast gives null for a token that is not a string, and TryParse then fails, so
            // such tokens return existingValue; the parse uses the current culture.
            var dateString = reader.Value as string;

            DateTime dateTime;
            if (DateTime.TryParse(dateString, out dateTime))
                return Instant.FromDateTimeUtc(dateTime.ToUniversalTime());

            return existingValue;
        }
    }
}
