/*
 * Finds a snapshot's circuits by name, where each method matches circuits named exactly like
 * itself.
 */
using System.Linq;

namespace Quanotia.Contracts.SiteSnapshot
{
    public static class SiteSnapshotExtensions
    {
        public static IUnidirectionalCircuit Main(
            this ISiteSnapshot s
        )
        {
            // nameof(Main) is the string "Main". Returns null when no circuit has that name, and
            // the first match when several do.
            return s.Circuits.FirstOrDefault(
                o => o.Name == nameof(Main)
            );
        }

        public static IUnidirectionalCircuit Backup(
            this ISiteSnapshot s
        )
        {
            return s.Circuits.FirstOrDefault(
                o => o.Name == nameof(Backup)
            );
        }
    }
}
