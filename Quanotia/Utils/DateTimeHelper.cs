using System;
using System.Globalization;

namespace Quanotia.Utils
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// Whole seconds since 1970-01-01 UTC, the key that telemetry is stored and queried under.
        /// </summary>
        public static long ToEpoch(DateTime dateTime)
        {
            return (long)(dateTime - DateTime.UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// Day first, as Constants.DateFormat, followed by the time of day; null gives null.
        /// </summary>
        public static string QuanotiaDateFormat(DateTime? dateTime)
        {
            return dateTime?.ToString(Constants.DateFormat + " HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The same time with the milliseconds and smaller ticks cut off; the Kind is kept.
        /// </summary>
        public static DateTime? WithoutMillis(this DateTime? dateTime)
        {
            return dateTime?.AddTicks(-(dateTime.Value.Ticks % TimeSpan.TicksPerSecond));
        }
    }
}
