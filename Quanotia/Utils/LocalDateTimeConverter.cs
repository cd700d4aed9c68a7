/*
 * Two TimestampConverter variants that differ only in their format pattern. One is date and time
 * with a space separator, and the other adds a zzz UTC offset.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using NodaTime;
using NodaTime.Serialization.JsonNet;
using NodaTime.Text;

namespace Quanotia.Utils
{
    public class LocalDateTimeConverter : TimestampConverter
    {
        public LocalDateTimeConverter() : base("yyyy'-'MM'-'dd' 'HH':'mm':'ss")
        {
        }
    }

    public class LocalDateTimeOffsetConverter : TimestampConverter
    {
        public LocalDateTimeOffsetConverter() : base("yyyy'-'MM'-'dd' 'HH':'mm':'sszzz")
        {
        }
    }
}
