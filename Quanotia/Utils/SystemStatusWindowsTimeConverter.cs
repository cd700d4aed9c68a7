/*
 * Reads JSON timestamps written with either a "T" or a space between date and time into DateTimes
 * labelled Local, and always writes the "T" form without fractions or offset. DateTimes the reader
 * has already parsed pass through unchanged.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quanotia.Utils
{
    public class SystemStatusWindowsTimeConverter : DateTimeConverterBase
    {
        /// <summary>
        /// Both patterns are exactly 19 characters long, matching the Substring cut below, so extra
        /// fraction or offset text is discarded before matching.
        /// </summary>
        private static readonly string[] Patterns = {
          "yyyy-MM-ddTHH:mm:ss", // Inverter has this format
          "yyyy-MM-dd HH:mm:ss", // SigenEnergy has this format
        };


        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value is DateTime)
            {
                return (DateTime) reader.Value;
            }
            else
            {
                // drop timezone info
                string windowsTimeShort = ((string) reader.Value).Substring(0, 19);

                DateTime windowstime;
                if (!DateTime.TryParseExact(windowsTimeShort,  Patterns, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out windowstime))
                {
                    throw new JsonException($"Unsupported timestamp for WindowsTime field: '{reader.Value}'");
                }
                // SpecifyKind only relabels the result as Local; it leaves the clock digits as
                // parsed.
                return DateTime.SpecifyKind(windowstime, DateTimeKind.Local);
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
