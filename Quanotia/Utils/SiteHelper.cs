using System;
using System.Globalization;
using System.Security.Cryptography;

namespace Quanotia.Utils
{
    public static class SiteHelper
    {
        public const string SiteCaption = "My System";

        internal const int LuceoSiteIdLength = 15;

        public static string GetUniquePublicSiteId() =>
            // Start an algorithm from a known start date so we can forensically trace its clock time
            // 15 characters long.
            GetUniqueSystemId(DateTime.UtcNow);

        internal static string GetUniqueSystemId(DateTime when)
        {
            var luceoStartDate = new DateTime(2020, 10, 2);

            // Counts 100 ns ticks from the epoch, so a time before the epoch gives a negative
            // count.
            var ticks = (when - luceoStartDate).Ticks;
            // Lowercase hex keeps the ID short, and "S" plus 14 hex digits fits the 15-character
            // limit.
            var ticksString = ticks.ToString("x", CultureInfo.InvariantCulture);

            // Use tick data as these are all unique up until the year 2240
            var unchecked_id = $"S{ticksString}";

            // Protect against times far into the future.
            return unchecked_id.Length <= LuceoSiteIdLength ? unchecked_id : unchecked_id.SafeSubstring(LuceoSiteIdLength);
        }

        internal static string SafeSubstring(this string s, int maxLength)
        {
            // A string already within maxLength is returned as it is.
            return s.Length > maxLength ? s.Substring(0, maxLength) : s;
        }
    }
}
