/*
 * Captures solar input as a count of strings, plus a panel count and watts per panel for string 1
 * and for string 2.
 */
namespace Quanotia.Contracts.Api
{
    public class SolarInputDto
    {
        /// <summary>
        /// Only the string count is set here, and the four per-string fields stay null until they
        /// are set separately.
        /// </summary>
        public SolarInputDto(int numberOfStringsSelectedAsInt)
        {
            NumberOfStrings = numberOfStringsSelectedAsInt;
        }

        public int NumberOfStrings { get; set; }

        public int? NumberOfPanelsString1 { get; set; }
        public int? WattsPerPanelString1 { get; set; }
        public int? NumberOfPanelsString2 { get; set; }
        public int? WattsPerPanelString2 { get; set; }
    }
}
