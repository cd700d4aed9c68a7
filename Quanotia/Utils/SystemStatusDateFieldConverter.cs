/*
 * Newtonsoft.Json DateTime converter that accepts a few fixed timestamp layouts ending in Z and
 * writes one layout back.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Globalization;

namespace Quanotia.Utils
{
    public class SystemStatusDateFieldConverter : DateTimeConverterBase
    {
        /// <summary>
        /// The third pattern allows up to seven optional fractional-second digits.
        /// </summary>
        private static readonly string[] Patterns =
        {
            "yyyy-MM-ddTHH:mm:ssZ",
            "yyyy-MM-dd HH:mm:ssZ", // Just in case ;-)
            "yyyy-MM-ddTHH:mm:ss.FFFFFFFZ" // Debug use only
        };

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // When the reader has already parsed the token into a DateTime, it is passed through
            // unchanged.
            if (reader.Value is DateTime)
            {
                return reader.Value;
            }

            var s = reader.Value as string;
            // Null, non-string or non-matching values fail TryParseExact and raise JsonException,
            // while a match is stamped as UTC.
            if (!DateTime.TryParseExact(s, Patterns, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var result))
            {
                throw new JsonException($"Unsupported timestamp string for Date field: '{reader.Value}'");
            }

            return DateTime.SpecifyKind(result, DateTimeKind.Utc);

        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // ReSharper disable once StringLiteralTypo
            var s = ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            // Writes whole seconds with a trailing Z and no fraction, formatting the stored clock
            // fields without converting them to UTC first.
            serializer.Serialize(writer, s);
        }

    }
}
