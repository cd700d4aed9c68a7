/*
 * Linearly interpolates a decimal between two dated values and rounds the result.
 */
using System;

namespace Quanotia.Utils
{
    public static class InterpolateUtil
    {
        public static decimal InterpolateBetweenTwoDates(DateTime start, DateTime end, decimal startValue, decimal endValue, DateTime actualDate, int digits = 2)
        {
            var timeSpan = (int)(end - start).TotalSeconds;

            if (timeSpan == 0)
            {
                return startValue;
            }

            var dif = endValue - startValue;

            var avg = dif / timeSpan;

            var dif2 = (decimal)(end - actualDate).TotalSeconds;

            // Example: 10 at 0 s and 20 at 100 s give a slope of 0.1. At 25 s, which is 75 s
            // before the end, the result is 20 - 7.5 = 12.5. Dates outside the range extrapolate.
            var interpolated = endValue - (dif2 * avg);

            return Math.Round(interpolated, digits);
        }
    }
}
