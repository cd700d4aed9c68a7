/*
 * Groups four optional electrical readings in unit types. Each one is null when the source had no
 * value.
 */
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    public class ElectricalLoad
    {
        public Watt? Watt { get; set; }
        public Ampere? Ampere { get; set; }
        public Volt? Volt { get; set; }
        public Frequency? Frequency { get; set; }
    }
}
