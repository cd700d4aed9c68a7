/*
 * Lenient string conversions that fall back to false or 0 instead of throwing for null, empty or
 * unparseable input.
 */
using System.IO.Compression;

namespace Quanotia.Utils
{
    public static class StringExtensions
    {
        public static bool AsBool(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            // bool.TryParse accepts only "true" or "false" in any letter case, so "1" or "yes"
            // read as false.
            if (bool.TryParse(input, out var value))
            {
                return value;
            }

            return false;
        }

        public static int AsInt(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return 0;
            }

            // Overflowing input such as "3000000000" also gives 0.
            if (int.TryParse(input, out var value))
            {
                return value;
            }

            return 0;
        }
    }
}
