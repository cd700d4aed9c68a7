/*
 * Lightweight tree node that holds an id, a type label, an Nmi and optional child nodes of the
 * same shape.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Public.Api.EnergyData
{
    public class EnergyNodeSimple
    {
        public EnergyNodeSimple(string id, string type, string nmi, IEnumerable<EnergyNodeSimple> nodes)
        {
            Id = id;
            Nmi = nmi;
            Type = type;
            // Copies the sequence into a new list, so the caller's source can change without
            // affecting this node; null stays null and does not become an empty list.
            Nodes = nodes != null ? nodes.ToList() : null;
        }

        public string Id { get; }
        public string Nmi { get; }
        public string Type { get; }
        public List<EnergyNodeSimple> Nodes { get; }
    }
}
