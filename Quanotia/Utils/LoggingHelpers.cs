/*
 * Formats byte arrays for logs, naming null and empty arrays explicitly.
 */
using System;

namespace Quanotia.Utils
{
    public static class LoggingHelpers
    {
        public static string AsHumanReadableHexString(byte[] bytes)
        {
            if (bytes == null)
            {
                return "null";
            }

            if (bytes.Length == 0)
            {
                return "empty";
            }

            // BitConverter separates bytes with hyphens, so {0x0A, 0xFF} gives "0x0A-FF".
            return "0x" + BitConverter.ToString(bytes);
        }
    }
}
