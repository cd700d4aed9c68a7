/*
 * Pairs a house's total watts with its backup watts as two immutable integers, with no range
 * checks.
 */
namespace Quanotia.Contracts.Api.Dashboard
{
    public class HouseSummaryDto
    {
        public HouseSummaryDto(int totalWatts, int backupWatts)
        {
            TotalWatts = totalWatts;
            BackupWatts = backupWatts;
        }

        public int TotalWatts { get; }
        public int BackupWatts { get; }
    }
}
