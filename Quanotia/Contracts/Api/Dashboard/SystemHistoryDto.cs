/*
 * Groups the power-usage and solar-production histories, the bought/sold figures and an AC-coupled
 * flag. Only boughtSold is null-checked, so PowerUsage or SolarProduction may be null and readers
 * must allow for that.
 */
using System;

namespace Quanotia.Contracts.Api.Dashboard
{
	public class SystemHistoryDto
    {
        public SystemHistoryDto(
            SevenDayHistoryDto powerUsage,
            SevenDayHistoryDto solarProduction,
            BoughtSoldDto boughtSold,
            bool isAcCoupledMode)
        {
            PowerUsage = powerUsage;
            SolarProduction = solarProduction;
            BoughtSold = boughtSold ?? throw new ArgumentNullException(nameof(boughtSold));
            IsACCoupledMode = isAcCoupledMode;
        }

        public SevenDayHistoryDto PowerUsage { get; }

        public SevenDayHistoryDto SolarProduction { get; }

        public BoughtSoldDto BoughtSold { get; }

        public bool IsACCoupledMode { get; }
    }
}
