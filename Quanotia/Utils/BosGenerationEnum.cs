/*
 * Generations or product lines numbered 0 to 10, each with a Display name as its text form. Only
 * for 1 to 4 does the Display name differ from the member name (One_One shows as 1_1). From 5 to
 * 10, and for Unknown, the Display name matches the member name.
 */
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Utils
{
    public enum BosGenerationEnum
    {
        [Display(Name = "Unknown")]
        Unknown = 0,

        [Display(Name = "1_1")]
        One_One = 1,

        [Display(Name = "2_0")]
        Two_Zero = 2,

        [Display(Name = "2_1")]
        Two_One = 3,

        [Display(Name = "2_2")]
        Two_Two = 4,

        [Display(Name = "SH5000_AS5139")]
        SH5000_AS5139 = 5,


        [Display(Name = "ST")]
        ST = 6,
        
        [Display(Name = "SB")]
        SB = 7,
        
        [Display(Name = "SI")]
        SI = 8,
        
        [Display(Name = "GEN3")]
        GEN3 = 9,

        /// <summary>
        /// Stands for a device whose serial number cannot be parsed.
        /// </summary>
        [Display(Name = "Green")]
        Green = 10,
    }
}
