/*
 * Maps model names, serial numbers and model attributes to HardwareModel values. Input that cannot
 * be matched yields HardwareModel.Unknown, or false for IsGen3, instead of throwing.
 */
using System;
using System.Text.RegularExpressions;
using Quanotia.Contracts.Api.Metadata;
using Quanotia.Extensions;

namespace Quanotia.HardwareConfigurations
{
    public static class HardwareModelHelpers
    {
        public static readonly HardwareModel[] SIs = new[] { HardwareModel.SI5000, HardwareModel.SI6000, HardwareModel.SI8000, HardwareModel.SI10000 };

        /// <summary>
        /// Matches each run of characters other than letters, digits and underscore; ParseModelName
        /// replaces each run with a single underscore.
        /// </summary>
        private static readonly Regex TrailingSpacePattern = new Regex("[^a-zA-Z0-9_]+", RegexOptions.Compiled);

        public static HardwareModel ParseModelName(string modelName)
        {
            if (string.IsNullOrWhiteSpace(modelName)) return HardwareModel.Unknown;

            // ApiModelAttribute still uses old format, but IS models use underscore to cover 1P and 1P-Ph
            var cleaned = TrailingSpacePattern.Replace(modelName.Trim().Replace(" ", ""), "_");

            HardwareModel r;
            // The cleaned text must match an enum name exactly, case included. For example,
            // "SH5000-G3" becomes "SH5000_G3", and since spaces are removed before the regex runs,
            // "SI 5000" becomes "SI5000".
            if (Enum.TryParse(cleaned, out r))
            {
                return r;
            }

            return HardwareModel.Unknown;
        }

        public static bool IsGen3(HardwareModel model)
        {
            // A model without ModelAttribute counts as not Gen3.
            return model.GetAttributeOrNull<ModelAttribute>()?.IsEMSPro ?? false;
        }

        public static HardwareModel DetermineFromSerialNumber(string serialNumber)
        {
            if (string.IsNullOrWhiteSpace(serialNumber) || serialNumber.Length < 16)
            {
                return HardwareModel.Unknown;
            }

            // Takes the four characters at zero-based offsets 8 to 11; the length check above
            // guarantees they exist.
            var modelNumber = serialNumber.Substring(8, 4);

            if (!int.TryParse(modelNumber, out var intModelNumber))
            {
                return HardwareModel.Unknown;
            }

            var intNumberModel = intModelNumber - 100;
            // Cases are tested top to bottom, so each exact value (124, 213, 412, 512, 612, 712)
            // and the 130–199 range must stay ahead of the range case that would also match it.
            // Digits 0240 give 240 − 100 = 140, which is SH5000v2; 0224 gives 124, SH5000_N; 0612
            // gives 512, SI6000_N.
            switch (intNumberModel)
            {
                // Also catches raw numbers below 100, whose subtraction gives negative values.
                case < 100:
                    return HardwareModel.SH4600;
                case 124:
                    return HardwareModel.SH5000_N;
                case >= 130 and < 200:
                    return HardwareModel.SH5000v2;
                case < 200:
                    return HardwareModel.SH5000;
                case 213:
                    return HardwareModel.ST10000_N;
                case < 300:
                    return HardwareModel.ST10000;
                case < 400:
                    return HardwareModel.SB7200;
                case 412:
                    return HardwareModel.SI5000_N;
                case < 500:
                    return HardwareModel.SI5000;
                case 512:
                    return HardwareModel.SI6000_N;
                case < 600:
                    return HardwareModel.SI6000;
                case 612:
                    return HardwareModel.SI8000_N;
                case < 700:
                    return HardwareModel.SI8000;
                case 712:
                    return HardwareModel.SI10000_N;
                case < 800:
                    return HardwareModel.SI10000;
                case < 900:
                    return HardwareModel.SB9600;
                case < 1000:
                    return HardwareModel.SB14200;
                case < 1100:
                    return HardwareModel.SH5000_G3;
                case < 1200:
                    return HardwareModel.EH1P5K;
                case < 1300:
                    return HardwareModel.EH1P6K;

                // Raw model numbers of 1400 or more reach here and map to Unknown.
                default:
                    return HardwareModel.Unknown;
            }
        }
    }
}
