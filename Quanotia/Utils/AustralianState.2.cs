/*
 * Australian states and territories numbered 1 to 8, with Unknown as 0. Each has an abbreviation
 * and a full-name alias that share one value, and the Description sits only on the abbreviation.
 * Converting a shared value to a name may return either one.
 */
using System.ComponentModel;
namespace Quanotia.Utils
{
    public enum AustralianState
    {
        [Description("Unknown")] Unknown = 0,

        [Description("Australian Capital Territory")] ACT = 1, AustralianCapitalTerritory = 1,

        [Description("New South Wales")] NSW = 2, NewSouthWales = 2,

        [Description("Queensland")] QLD = 3, Queensland = 3,

        [Description("South Australia")] SA = 4, SouthAustralia = 4,

        [Description("Tasmania")] TAS = 5, Tasmania = 5,

        [Description("Victoria")] VIC = 6, Victoria = 6,

        [Description("Western Australia")] WA = 7, WesternAustralia = 7,

        [Description("Northern Territory")] NT = 8, NorthernTerritory = 8,
    }
}
