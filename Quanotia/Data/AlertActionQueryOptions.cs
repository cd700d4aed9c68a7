/*
 * Immutable paging and time filter for alert action queries; Offset is PageIndex times PageSize,
 * so page 2 of size 50 skips 100 rows.
 */
using NodaTime;

namespace Quanotia.Data
{
    public class AlertActionQueryOptions
    {
        public AlertActionQueryOptions(int pageIndex, int pageSize, Instant? sinceUtc)
        {
            PageIndex = pageIndex;
            PageSize = pageSize;
            SinceUtc = sinceUtc;
        }

        public int PageIndex { get; }
        public int PageSize { get; }
        public int Offset => PageIndex * PageSize;
        public Instant? SinceUtc { get; }
    }
}
