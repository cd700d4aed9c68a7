/*
 * Json.NET ISO converter reconfigured to read and write dates as day, month, four-digit year.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quanotia.Mobile.Abstractions.Api
{
    public class DateTimeConverter : IsoDateTimeConverter
    {
        public DateTimeConverter()
            : base()
        {
            DateTimeFormat = "dd/MM/yyyy";
        }
    }
}
