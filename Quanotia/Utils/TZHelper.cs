/*
 * Resolves a time zone id that may be either an IANA name or a Windows name against the NodaTime
 * Tzdb source: the id is tried as it stands first, then mapped from Windows to IANA through
 * TimeZoneConverter. One method returns the resolved id string, the other the DateTimeZone; both
 * return null for null, empty or unresolvable input.
 */
using NodaTime;
using TimeZoneConverter;

namespace Quanotia.Utils
{
    public class TZHelper
    {
        /// <summary>
        /// Returns proper IANA time zone representation for the given BCL or IANA time zone.
        /// </summary>
        public static string? GetIanaTimeZoneId(string? bclOrIANATimeZoneId)
        {
            var dtzp = DateTimeZoneProviders.Tzdb;

            if (string.IsNullOrEmpty(bclOrIANATimeZoneId))
            {
                return null;
            }

            if (dtzp.GetZoneOrNull(bclOrIANATimeZoneId) != null)
            {
                // already an IANA timezone
                return bclOrIANATimeZoneId;
            }

            // e.g. "AUS Eastern Standard Time" maps to Australia/Sydney; the mapped id is returned
            // only if Tzdb also knows it.
            if (TZConvert.TryWindowsToIana(bclOrIANATimeZoneId, out string ianaTimezone))
            {
                if (dtzp.GetZoneOrNull(ianaTimezone) != null)
                {
                    return ianaTimezone;
                }
            }

            return null;
        }

        public static DateTimeZone? GetTimeZone(string? bclOrIanaTimeZoneId)
        {
            var dtzp = DateTimeZoneProviders.Tzdb;

            if (string.IsNullOrEmpty(bclOrIanaTimeZoneId))
            {
                return null;
            }
            var tz1 = dtzp.GetZoneOrNull(bclOrIanaTimeZoneId);
            if (tz1 != null)
            {
                return tz1;
            }
            
            if (TZConvert.TryWindowsToIana(bclOrIanaTimeZoneId, out string ianaTimeZoneId) &&
                dtzp.GetZoneOrNull(ianaTimeZoneId) is { } tz)
            {
                return tz;
            }

            return null;
        }
    }
}
