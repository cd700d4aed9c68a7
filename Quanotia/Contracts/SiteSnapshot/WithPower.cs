/*
 * Immutable named power reading that pairs a label with a single power value.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    internal class WithPower : IPower
    {
        public WithPower(string name, Watt pW)
        {
            Name = name;
            PowerW = pW;
        }

        public string Name { get; }
        public Watt PowerW { get; }
    }
}
