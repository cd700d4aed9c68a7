/*
 * Generation limit control codes held as strings: "1" soft, "2" hard, "3" both.
 */
namespace Quanotia.Data.Models
{
    public static class GenerationLimitControlValues
    {
        public const string SoftLimitEnabled = "1";

        public const string HardLimitEnabled = "2";

        public const string SoftHardLimitEnabled = "3";
    }
}
