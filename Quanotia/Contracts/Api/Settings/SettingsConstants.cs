/*
 * Holds one shared, read-only ten-minute interval used for smart relay fallback timing.
 */
namespace Quanotia.Contracts.Api.Settings
{
    using System;

    public static class SettingsConstants
    {
        public static readonly TimeSpan SmartRelayFallbackMinimumMinOffTime = TimeSpan.FromMinutes(10);
    }
}
