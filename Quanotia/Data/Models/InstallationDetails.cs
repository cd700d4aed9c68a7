/*
 * Settable installation details whose three PV size strings can be combined into one total
 * wattage.
 */
using Quanotia.Data.Utils;
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    public class InstallationDetails
    {
        public string ConnectionPointIdentifier { get; set; }
        public string SolarPanelManufacturer { get; set; }
        public string SolarPanelType { get; set; }
        public string PVSize1 { get; set; }
        public string PVSize2 { get; set; }
        public string PVSize3 { get; set; }

        /// <summary>
        /// Passes all three size strings to QuanotiaDataUtils.GetPVSizeW and returns its nullable
        /// Watt.
        /// </summary>
        public Watt? GetPVSizeTotalW() => QuanotiaDataUtils.GetPVSizeW(PVSize1, PVSize2, PVSize3);
    }
}
