/*
 * Internal, immutable set of renewable percentages for today and for the last 7, 30 and 90 days,
 * plus a cache row count and an installation id. Every value is a nullable int, so null marks a
 * figure that was not supplied.
 */
namespace Quanotia.Data.Models
{
    internal class InternalRenewablePercentageDto
    {
        public InternalRenewablePercentageDto(int? percentToday, int? percentLast7Days, int? percentLast30Days,
            int? percentLast90Days, int? cacheRows, int? installationId)
        {
            PercentToday = percentToday;
            PercentLast7Days = percentLast7Days;
            PercentLast30Days = percentLast30Days;
            PercentLast90Days = percentLast90Days;
            CacheRows = cacheRows;
            InstallationId = installationId;
        }

        public int? PercentToday { get; }
        public int? PercentLast7Days { get; }
        public int? PercentLast30Days { get; }
        public int? PercentLast90Days { get; }
        public int? CacheRows { get; }
        public int? InstallationId { get; }
    }
}
