using Newtonsoft.Json;

namespace Quanotia.Utils
{
    public class UtcTimestampConverter : TimestampConverter
    {
        /// <summary>
        /// The trailing Z is a literal, and FFFFFFF drops trailing zero fractions, so "…:00Z" has
        /// no fraction digits.
        /// </summary>
        public UtcTimestampConverter() : base("yyyy-MM-ddTHH:mm:ss.FFFFFFFZ")
        {
        }

        /// <summary>
        /// A local time is turned into UTC before it is written, so the literal Z marks the right
        /// instant. UTC and unspecified times are written as they are.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            base.WriteJson(writer, value is DateTime { Kind: DateTimeKind.Local } local ? local.ToUniversalTime() : value, serializer);
        }
    }
}
