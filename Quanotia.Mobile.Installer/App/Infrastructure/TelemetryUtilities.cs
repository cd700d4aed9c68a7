/*
 * Maps a duration to a coarse text label for grouping task timings in analytics.
 */
namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    using System;
    using JetBrains.Annotations;

    /// <summary>
    ///     Utilities class for telemetry operations
    /// </summary>
    [PublicAPI]
    public static class TelemetryUtilities
    {
        /// <summary>
        ///     Buckets a timespan into a bucketed description.
        /// </summary>
        /// <param name="duration">
        ///     The time duration.
        /// </param>
        /// <returns>
        ///     A humanized description of the time duration.
        /// </returns>
        [Pure]
        public static string BucketTimespan(TimeSpan duration)
        {
            // Each test is strict and the first match wins, so a value exactly on a bound falls
            // into the next bucket. For example, exactly 20ms gives "<50ms" and 2.5 seconds gives
            // "<3sec". Negative durations also land here.
            if (duration < TimeSpan.FromMilliseconds(20)) return "<20ms";
            if (duration < TimeSpan.FromMilliseconds(50)) return "<50ms";
            if (duration < TimeSpan.FromMilliseconds(100)) return "<100ms";
            if (duration < TimeSpan.FromMilliseconds(200)) return "<200ms";
            if (duration < TimeSpan.FromMilliseconds(500)) return "<500ms";
            if (duration < TimeSpan.FromSeconds(1)) return "<1sec";
            if (duration < TimeSpan.FromSeconds(3)) return "<3sec";
            if (duration < TimeSpan.FromSeconds(5)) return "<5sec";
            if (duration < TimeSpan.FromSeconds(10)) return "<10sec";
            if (duration < TimeSpan.FromSeconds(15)) return "<15sec";
            if (duration < TimeSpan.FromSeconds(30)) return "<30sec";
            if (duration < TimeSpan.FromMinutes(1)) return "<1min";
            if (duration < TimeSpan.FromMinutes(5)) return "<5min";
            if (duration < TimeSpan.FromMinutes(10)) return "<10min";
            if (duration < TimeSpan.FromMinutes(15)) return "<15min";
            if (duration < TimeSpan.FromMinutes(30)) return "<30min";
            if (duration < TimeSpan.FromMinutes(60)) return "<1hour";
            if (duration < TimeSpan.FromHours(2)) return "<2hours";
            if (duration < TimeSpan.FromHours(4)) return "<4hours";
            if (duration < TimeSpan.FromHours(6)) return "<6hours";
            // Reached only for durations of six hours or more.
            return ">=6hours";
        }
    }
}
