using Newtonsoft.Json.Converters;

namespace Quanotia.Utils
{
    /// <summary>
    /// JSON converter for dates written day first with no time of day, as Constants.DateFormat.
    /// </summary>
    public class DateTimeConverter : IsoDateTimeConverter
    {
        public DateTimeConverter()
        {
            DateTimeFormat = Constants.DateFormat;
        }
    }
}
