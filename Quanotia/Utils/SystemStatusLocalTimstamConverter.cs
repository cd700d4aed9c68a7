/*
 * Converts JSON timestamps to DateTimes labelled Local and back, keeping only the
 * yyyy-MM-ddTHH:mm:ss part, and turns a value that does not match Patterns into a JsonException
 * carrying the raw text. Values the reader has already turned into DateTime pass through
 * unchanged.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quanotia.Utils
{
    public class SystemStatusLocalTimstamConverter : DateTimeConverterBase
    {
        private static readonly string[] Patterns = {
          "yyyy-MM-ddTHH:mm:ss"
        };


        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value is DateTime)
            {
                return (DateTime) reader.Value;
            }
            else
            {
                // always drop timezone info
                string localTimeshort = ((string) reader.Value).Substring(0, 19);
                DateTime localtime;
                // The text is cut to 19 characters first, so a trailing ".123+10:00" never reaches
                // the pattern; a non-string token throws InvalidCastException at the cast.
                if (!DateTime.TryParseExact(localTimeshort, Patterns, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out localtime))
                {
                    throw new JsonException($"Unsupported timestamp for local timestamp field: '{reader.Value}'");
                }
                return DateTime.SpecifyKind(localtime, DateTimeKind.Local);
            }
        }

        // Write out dates without any timezone specific information
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            DateTime time = (DateTime) value;
            var jsonTime = time.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            serializer.Serialize(writer, jsonTime);
        }
    }
}
