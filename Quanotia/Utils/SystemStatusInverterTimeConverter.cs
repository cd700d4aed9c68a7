/*
 * Reads JSON timestamps into DateTimes labelled Local and writes DateTimes back as bare
 * yyyy-MM-ddTHH:mm:ss strings, so anything past the first 19 characters, such as fractional
 * seconds or an offset, is dropped in both directions.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quanotia.Utils
{
    public class SystemStatusInverterTimeConverter : DateTimeConverterBase
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value is DateTime)
            {
                return (DateTime) reader.Value;
            }
            else
            {
                // always drop timezone info
                string aemoTimeshort = (reader.Value as string).Substring(0, 19);
                // ParseExact throws FormatException if the trimmed text does not match; a
                // non-string token or text under 19 characters fails earlier, at Substring.
                DateTime aemotime = DateTime.ParseExact(aemoTimeshort, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                return DateTime.SpecifyKind(aemotime, DateTimeKind.Local);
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
