/*
 * Splits a combined version string into arm and dsp parts with leading zeros removed, and takes
 * the second dash-separated field of an internal version string.
 */
using System;
using System.Text.RegularExpressions;

namespace Quanotia.Bands.Inverter
{
    public static class InverterAdapterHelper
    {

        private static readonly Regex RegexCombined = new(
            @"^(?<dspmaster>\d{2})(?<dspslave>\d{2})(?<arm>\d{1,2})$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public static (string arm, string dsp) ExtractArmAndDsp(string? combinedVersion)
        {
            combinedVersion ??= string.Empty;

            // Eight characters: the first four are dsp and the last four arm, e.g. "01020305"
            // gives arm "305" and dsp "102".
            if (combinedVersion.Length == 8)
            {
                return (combinedVersion.Substring(4, 4).TrimStart('0'), combinedVersion.Substring(0, 4).TrimStart('0'));
            }
            else if (combinedVersion.Length == 9)
            {
                // Nine characters: arm takes the last five.
                return (combinedVersion.Substring(4, 5).TrimStart('0'), combinedVersion.Substring(0, 4).TrimStart('0'));
            }
            else
            {
                // Other lengths must be five or six digits; dsp comes from the first two, e.g.
                // "12345" gives dsp "12" and arm "5".
                var m = RegexCombined.Match(combinedVersion);

                string? arm = null;
                string? dsp = null;

                if (m.Success)
                {
                    arm ??= m.Groups["arm"].Value;
                    dsp ??= m.Groups["dspmaster"].Value ?? m.Groups["dspslave"].Value;
                }

                // Remove any leading zeros
                if (arm != null) { arm = arm.TrimStart('0'); }
                if (dsp != null) { dsp = dsp.TrimStart('0'); }

                // A failed match yields two empty strings.
                return (arm ?? "", dsp ?? "");
            }
        }

        public static string GetDSPVersionFromInternal(string s) => ExtractVersionFromInternal(s);
        public static string GetARMVersionFromInternal(string s) => ExtractVersionFromInternal(s);
        /// <summary>
        /// Returns null for null, empty or dashless input; "a-b-c" gives "b".
        /// </summary>
        private static string ExtractVersionFromInternal(string s)
        {
            if(string.IsNullOrEmpty(s))
            {
                return null;
            }

            var versions = s.Split('-');

            if(versions.Length<2)
            {
                return null;
            }
            
            return versions[1];
        }
    }
}
