/*
 * Data containers for an inverter's history, each series a dictionary from a string key to a
 * double value. The lite type carries energy series only; the full type adds power series and an
 * accuracy flag.
 */
using System.Collections.Generic;

namespace Quanotia.Dashboard
{
    public class InverterHistory : InverterHistoryLite
    {
        /// <summary>
        /// Starts false; nothing shown here sets it.
        /// </summary>
        public bool IsAccurateData { get; set; } = false;
        /// <summary>
        /// Every series starts as an empty dictionary, so a new instance has no null series until a
        /// setter assigns one.
        /// </summary>
        public Dictionary<string, double> PowerGridExport { get; set; } = new Dictionary<string, double>();
        public Dictionary<string, double> PowerGridImport { get; set; } = new Dictionary<string, double>();
        public Dictionary<string, double> PowerSolar { get; set; } = new Dictionary<string, double>();
        public Dictionary<string, double> PowerConsumption { get; set; } = new Dictionary<string, double>();
    }

    public class InverterHistoryLite
    {
        public Dictionary<string, double> EnergyGridImport { get; set; } = new Dictionary<string, double>();
        public Dictionary<string, double> EnergyGridExport { get; set; } = new Dictionary<string, double>();
        public Dictionary<string, double> EnergySolarGeneration { get; set; } = new Dictionary<string, double>();
        public Dictionary<string, double> EnergyConsumption { get; set; } = new Dictionary<string, double>();
    }
}
