/*
 * Formats a TimeSpan for display by choosing one unit band from its size: under 1 ms, including
 * any negative span, gives an empty string, then milliseconds, seconds, minutes, hours and days as
 * the span passes each threshold. One method writes words, the other compact suffixes.
 */
using System;

namespace Quanotia.Utils
{
    public static class TimeUtils
    {
        public static string ToHumanReadableString(TimeSpan t)
        {
            if (t.TotalMilliseconds < 1)
            {
                return "";
            }
            else if (t.TotalSeconds < 1)
            {
                return $"{(int) t.TotalMilliseconds} milliseconds";
            }
            else if (t.TotalSeconds < 2)
            {
                return $"{t.TotalSeconds:.##} seconds";
            }
            else if (t.TotalMinutes < 2)
            {
                return $"{(int) t.TotalSeconds} seconds";
            }
            else if (t.TotalHours < 2)
            {
                return $"{(int) Math.Round(t.TotalMinutes, MidpointRounding.AwayFromZero)} minutes";
            }
            else if (t.TotalDays < 2)
            {
                // Hours are truncated and the minutes component is appended, e.g. 5 h 30 min gives
                // "5 hours, 30 minutes"; from 2 days on, the day and hour components show, as in
                // "3 days, 4 hours".
                return $"{(int) (t.TotalMinutes/60)} hours, {t:%m} minutes";
            }
            else return $"{t:%d} days, {t:%h} hours";
        }

        public static string ToHumanReadableStringShort(TimeSpan t)
        {
            if (t.TotalMilliseconds < 1)
            {
                return "";
            }
            else if (t.TotalSeconds < 1)
            {
                return $"{(int) t.TotalMilliseconds}ms";
            }
            else if (t.TotalSeconds < 2)
            {
                return $"{t.TotalSeconds:0.##}s";
            }
            else if (t.TotalMinutes < 2)
            {
                return $"{(int) t.TotalSeconds}s";
            }
            else if (t.TotalHours < 2)
            {
                return $"{(int) Math.Round(t.TotalMinutes, MidpointRounding.AwayFromZero)}m";
            }
            else if (t.TotalDays < 2)
            {
                // Hours are rounded rather than truncated here, so 5 h 30 min gives "6h".
                return $"{(int) Math.Round(t.TotalHours, MidpointRounding.AwayFromZero)}h";
            }
            else return $"{t:%d}d,{t:%h}h";
        }
    }
}
