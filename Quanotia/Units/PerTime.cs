using System;

namespace Quanotia.Units
{
    /// <summary>
    /// Periods to multiply a power by: Watt.Zero * PerTime.OneHour is a zero WattHour.
    /// </summary>
    public static class PerTime
    {
        public static readonly TimeSpan OneHour = TimeSpan.FromHours(1);
    }
}
