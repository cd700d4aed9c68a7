/*
 * Gives the ISO date converter a date/time format string chosen at construction.
 */
using Newtonsoft.Json.Converters;

namespace Quanotia.Utils
{
    public class TimestampConverter : IsoDateTimeConverter
    {
        public TimestampConverter(string format)
        {
            DateTimeFormat = format;
        }
    }
}
