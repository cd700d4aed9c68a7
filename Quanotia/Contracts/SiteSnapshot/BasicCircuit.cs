/*
 * Immutable reading of one circuit: name, power, voltage and current, exposed through
 * IBasicCircuit. The constructor stores each value once, without checks or derivation.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    class BasicCircuit : IBasicCircuit
    {
        public BasicCircuit(string name, Watt pW, Volt vV, Ampere iA)
        {
            Name = name;
            PowerW = pW;
            VoltageV = vV;
            CurrentA = iA;
        }

        public string Name { get; }
        public Watt PowerW { get; }
        public Volt VoltageV { get; }
        public Ampere CurrentA { get; }
    }
}
