/*
 * Parses free-form state text into AustralianState, ignoring punctuation and letter case.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Quanotia.Utils
{
    public static class StateValidator
    {
        public static bool TryParse(string input, out AustralianState result)
        {
            const string regexPattern = @"[^a-zA-Z]";

            // Non-letters are stripped first, so "n.s.w." becomes "NSW", null becomes empty, and
            // numeric enum values can never match.
            var cleanedName = Regex.Replace(input ?? string.Empty, regexPattern, string.Empty)?.ToUpper(CultureInfo.InvariantCulture);

            if (!Enum.TryParse(cleanedName, true, out result))
            {
                return false;
            }

            return true;
        }
    }
}
