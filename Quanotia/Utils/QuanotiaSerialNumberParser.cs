/*
 * Classifies a serial number into a BosGenerationEnum from fixed-position fields. TryParse
 * requires 16 characters and reads a module field, a four-character product code and a numeric
 * revision. It picks a default from the module, then lets the product code override it through
 * exact matches or digit patterns. Parse wraps TryParse and throws on failure.
 */
using System;
using System.Text.RegularExpressions;

namespace Quanotia.Utils
{
    public static class QuanotiaSerialNumberParser
    {
        /// <summary>
        /// These patterns are unanchored but only tested against the four-character product code,
        /// so a match covers the whole code. Their ranges do not overlap, so the order they are
        /// tested in does not change the result.
        /// </summary>
        static readonly Regex SmartInverterPattern = new Regex("0[5-8][0-9][0-9]", RegexOptions.Compiled);
        static readonly Regex SmartBatteryPattern = new Regex("041[0-9]", RegexOptions.Compiled);
        static readonly Regex SmartBattery14200Pattern = new Regex("10[0-9][0-9]", RegexOptions.Compiled);
        static readonly Regex SmartBattery9600Pattern = new Regex("09[0-9][0-9]", RegexOptions.Compiled);
        static readonly Regex ThreePhasePattern = new Regex("031[0-9]", RegexOptions.Compiled);
        static readonly Regex Gen3Pattern = new Regex("11[0-9][0-9]", RegexOptions.Compiled);

        public static string ToString(BosGenerationEnum @enum)
        {
            return @enum.GetDisplayName();
        }

        public static BosGenerationEnum Parse(string serialNumber)
        {
            if (TryParse(serialNumber, out var product))
                return product;
            throw new InvalidOperationException($"Serial number {serialNumber} is invalid");
        }

        public static bool TryParse(string serialNumber, out BosGenerationEnum bosGeneration)
        {
            // Longer strings are accepted, and characters after index 15 are ignored.
            if (string.IsNullOrEmpty(serialNumber) || serialNumber.Length < 16)
            {
                bosGeneration = BosGenerationEnum.Unknown;
                return false;
            }

            // The fields are characters 2-7, 8-11 and 12-15; the first two characters are not
            // read.
            var module = serialNumber.Substring(2, 6);
            var product = serialNumber.Substring(8, 4);
            var revision = serialNumber.Substring(12, 4);

            // Only the revision must be numeric, e.g. "0007". Once it parses, the method returns
            // true even if the product code matches nothing.
            if (!int.TryParse(revision, out var rev))
            {
                bosGeneration = BosGenerationEnum.Unknown;
                return false;
            }

            // Set defaults for earlier devices
            bosGeneration = (module == "GEN300")
                ? BosGenerationEnum.Two_One // Early SB 1.x product codes identified as 2.1
                : BosGenerationEnum.One_One;

            if (!string.IsNullOrEmpty(product))
            {
                // Check ranges by devices and generations
                switch (product)
                {
                    case "0120":
                        bosGeneration = BosGenerationEnum.One_One;
                        break;

                    case "0210":
                        // The revision splits this product: revision 6 gives One_One, and revision
                        // 7 or higher gives Two_Zero.
                        bosGeneration = rev < 7 ? BosGenerationEnum.One_One : BosGenerationEnum.Two_Zero;
                        break;

                    case "0220":
                        bosGeneration = BosGenerationEnum.Two_One;
                        break;

                    case "0221":
                        bosGeneration = BosGenerationEnum.SH5000_AS5139;
                        break;

                    case "0230":
                        bosGeneration = BosGenerationEnum.Two_Two;
                        break;

                    // A product code matching no pattern keeps the module-based default.
                    default:
                        if (ThreePhasePattern.IsMatch(product))
                            bosGeneration = BosGenerationEnum.ST;
                        else if (SmartBatteryPattern.IsMatch(product))
                            bosGeneration = BosGenerationEnum.SB;
                        else if (SmartBattery9600Pattern.IsMatch(product)) // Class SBFx
                            bosGeneration = BosGenerationEnum.SB;
                        else if (SmartBattery14200Pattern.IsMatch(product))
                            bosGeneration = BosGenerationEnum.SB;
                        else if (SmartInverterPattern.IsMatch(product))
                            bosGeneration = BosGenerationEnum.SI;
                        else if (Gen3Pattern.IsMatch(product))
                        {
                            bosGeneration = BosGenerationEnum.GEN3;
                        }
                        break;
                }
            }

            return true;
        }
    }
}
