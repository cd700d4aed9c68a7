/*
 * Immutable site-level reading that holds only the site's total load energy for the day.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    public class SnapshotSite : ISite
    {
        public SnapshotSite(
            WattHour loadDayTotalEWh
        )
        {
            LoadDayTotalEWh = loadDayTotalEWh;
        }

        public WattHour LoadDayTotalEWh { get; }
    }
}
