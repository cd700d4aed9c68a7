/*
 * Lists Australian states and territories, each carrying a short code and a full name as
 * attributes. Every long-named member is an alias equal to the code member before it, so both
 * names share one underlying value.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Mobile.Abstractions.Api
{
    public enum AustralianState
    {
        /// <summary>
        /// Unknown is zero, so a default or uninitialised field reads as Unknown.
        /// </summary>
        [Display(ShortName = "Unknown")]
        [Description("Unknown")]
        Unknown = default(int),

        [Display(ShortName = "ACT")]
        [Description("Australian Capital Territory")]
        ACT,

        /// <summary>
        /// Aliases carry the same attributes as their code member, so text looked up by value is
        /// the same whichever field is found. Either name parses to the value, but ToString on a
        /// shared value may return either name.
        /// </summary>
        [Display(ShortName = "ACT")]
        [Description("Australian Capital Territory")]
        AustralianCapitalTerritory = ACT,

        /// <summary>
        /// Implicit values continue from the alias before, so NSW follows
        /// AustralianCapitalTerritory (1) and gets 2, then QLD 3, SA 4, TAS 5, VIC 6, WA 7 and NT
        /// 8.
        /// </summary>
        [Display(ShortName = "NSW")]
        [Description("New South Wales")]
        NSW,

        [Display(ShortName = "NSW")]
        [Description("New South Wales")]
        NewSouthWales = NSW,

        [Display(ShortName = "QLD")]
        [Description("Queensland")]
        QLD,

        [Display(ShortName = "QLD")]
        [Description("Queensland")]
        Queensland = QLD,

        [Display(ShortName = "SA")]
        [Description("South Australia")]
        SA,

        [Display(ShortName = "SA")]
        [Description("South Australia")]
        SouthAustralia = SA,

        [Display(ShortName = "TAS")]
        [Description("Tasmania")]
        TAS,

        [Display(ShortName = "TAS")]
        [Description("Tasmania")]
        Tasmania = TAS,

        [Display(ShortName = "VIC")]
        [Description("Victoria")]
        VIC,

        [Display(ShortName = "VIC")]
        [Description("Victoria")]
        Victoria = VIC,

        [Display(ShortName = "WA")]
        [Description("Western Australia")]
        WA,

        [Display(ShortName = "WA")]
        [Description("Western Australia")]
        WesternAustralia = WA,

        [Display(ShortName = "NT")]
        [Description("Northern Territory")]
        NT,

        [Display(ShortName = "NT")]
        [Description("Northern Territory")]
        NorthernTerritory = NT
    }
}
