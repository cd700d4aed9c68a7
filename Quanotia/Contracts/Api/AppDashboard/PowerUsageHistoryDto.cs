using System.Collections.Generic;

namespace Quanotia.Contracts.Api.AppDashboard
{
    public class PowerUsageHistoryDto
    {
        /// <summary>
        /// Stores the given days as they are, oldest first as the caller ordered them.
        /// </summary>
        public PowerUsageHistoryDto(IEnumerable<EnergyLabelDto> days)
        {
            Days = days;
        }

        public IEnumerable<EnergyLabelDto> Days { get; }
    }
}
