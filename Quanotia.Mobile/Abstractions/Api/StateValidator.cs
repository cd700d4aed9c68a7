/*
 * Maps free text to an AustralianState after stripping every non-letter character.
 */
using System;
using System.Text.RegularExpressions;

namespace Quanotia.Mobile.Abstractions.Api
{
    public class StateValidator
    {
        public static bool TryParse(string input, out AustralianState result)
        {
            string regex = "[^a-zA-Z]";
            // Null becomes empty, which then fails to parse; e.g. " v.i-c " cleans to "VIC".
            var cleanString = Regex.Replace(input ?? string.Empty, regex, string.Empty)?.ToUpper();

            // Matching ignores case, and since digits are stripped, numeric enum values can never
            // match.
            var isValid = Enum.TryParse<AustralianState>(cleanString, true, out result);
            if (!isValid)
            {
                return false;
            }
         

            return true;
           

        }
    }

}
