/*
 * Extension methods format NodaTime and BCL date-time values into fixed invariant-culture strings.
 * The Quanotia forms keep the zone or offset and the Excel forms drop it. A further helper
 * flattens a list of errors into one quoted, comma-separated string.
 */
using NodaTime;
using Quanotia.Contracts.SiteSnapshot;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Quanotia.Utils
{
    public static class SystemSnapshotUtility
    {
        private const string SortableZonedDateTimePattern = "yyyy-MM-dd HH:mm:ssz";
        private const string SortableZonelessDateTimePattern = "yyyy-MM-dd HH:mm:ss";


        public static string AsQuanotiaDateTimeString(this ZonedDateTime dt)
        {
            // A zone whose id is exactly "UTC" gets the T-separated form with a literal Z; every
            // other zone uses the space-separated pattern followed by its zone.
            if (dt.Zone.Id == "UTC")
            {
                return dt.ToString("yyyy-MM-ddTHH:mm:ss'Z'", CultureInfo.InvariantCulture);
            }

            return dt.ToString(SortableZonedDateTimePattern, CultureInfo.InvariantCulture);
        }
        public static string AsQuanotiaDateTimeString(this OffsetDateTime dt)
        {
            return dt.ToString(SortableZonelessDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string AsQuanotiaDateTimeString(this DateTimeOffset dt)
        {
            // Offset.Minutes is only the minutes part, so +09:30 or -03:30 use zzz and print
            // "+09:30", while +10:00 falls through to the z pattern and prints "+10".
            if (dt.Offset.Minutes != 0)
            {
                return dt.ToString("yyyy-MM-dd HH:mm:sszzz", CultureInfo.InvariantCulture);
            }

            return dt.ToString(SortableZonedDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string AsQuanotiaDateTimeString(this LocalDateTime dt)
        {
            return dt.ToString(SortableZonelessDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string AsQuanotiaDateTimeString(this Instant dt)
        {
            // Instants are always UTC, so a literal Z follows, but with a space separator rather
            // than the T used by the UTC ZonedDateTime path.
            return dt.ToString("yyyy-MM-dd HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }

        public static string AsExcelDateTimeString(this ZonedDateTime dt)
        {
            // The Excel forms print wall-clock fields with no zone or offset, so two values with
            // different offsets can print the same text.
            return dt.ToString(SortableZonelessDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string AsExcelDateTimeString(this DateTimeOffset dt)
        {
            return dt.ToString(SortableZonelessDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string AsExcelDateTimeString(this LocalDateTime dt)
        {
            return dt.ToString(SortableZonelessDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string AsExcelDateTimeString(this OffsetDateTime dt)
        {
            return dt.ToString(SortableZonelessDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string AsExcelDateTimeString(this Instant dt)
        {
            return dt.ToString(SortableZonelessDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string AsFileNameFriendly(this Instant dt)
        {
            // Hyphens replace the space and colons so the text can sit inside a file name.
            return dt.ToString("yyyy-MM-dd-HH-mm-ss", CultureInfo.InvariantCulture);
        }

        public static string GetErrorString(IEnumerable<IError> errors)
        {
            // format as "<error>,<error>,..."
            var answer = string.Join(",", errors
                .Where(e => e.Description != "No Error")
                .Select(e => string.Format("\"{0},{1}\"", e.Code, e.Description)));
            return answer;
        }
    }
}
