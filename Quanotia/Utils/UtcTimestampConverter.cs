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
    }
}
