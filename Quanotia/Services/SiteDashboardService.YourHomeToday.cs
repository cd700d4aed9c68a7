using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Dashboard.Cumulative;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Units;

namespace Quanotia.Services {
	public partial class SiteDashboardService {
		/// <summary>
		/// Today's home usage and what supplied it: every device's totals row for today, combined by
		/// the site's aggregator and balanced with load contributors as the monthly report is.
		/// Unlike GetYourHomeTodayAsync it does not check the load-contributor support date. Null
		/// when no device has a totals row for today.
		/// </summary>
		internal async Task<YourHomeTodayWidgetDto> GetYourHomeTodayWithoutJudgmentAsync(AllAboutSiteOverview allAbout,
			string loggedInUserId, CancellationToken cancellationToken) {
			var siteAggregator =
				siteConfigurationAggregatorFactory.GetSiteAggregator(allAbout.PublicSiteId, allAbout.DeviceDetails);

			var todayTotalsPerDevice = new List<(AllAboutDevice, IEnumerable<TotalsDto>)>();
			foreach (var device in allAbout.DeviceDetails) {
				var todayTotals = await productDbRepository
					.GetTodayTotalsDtoTrustedAsync(device.SerialNumber, device.TodaysDateInLocalTime, cancellationToken)
					.ConfigureAwait(false);
				todayTotalsPerDevice.Add((device, new[] {todayTotals}));
			}

			var today = siteAggregator.ProcessSiteNDayHistory(allAbout.PublicSiteId, todayTotalsPerDevice, 1)
				.FirstOrDefault()?.AsPublicDto();
			if (today == null)
				return null;

			var energies = EnergyBalancer.GetEnergies(
				new EnergyBalancingInputs(today.DailyUsage.Wh, today.DailySold.Wh, today.DailyBought.Wh,
					allAbout.HasSolar ? today.DailyGeneration.Wh : (WattHour?) null,
					allAbout.HasBatteries ? today.DailyBatteryCharged?.Wh : null,
					allAbout.HasBatteries ? today.DailyBatteryDischarged?.Wh : null,
					allAbout.MaximumPossiblePVOutput, allAbout.DeviceDetails.FirstOrDefault().FirstSiteDeviceDto.EnergyBalancingMethod,
					AcceptableImbalanceWh,
					true));

			// Accuracy follows the monthly report: each contribution is accurate when the totals it
			// is worked out from were measured rather than adjusted.
			var batteryChargedIsAccurate = today.DailyBatteryCharged?.IsAccurate ?? true;
			return new YourHomeTodayWidgetDto(
				today.Date,
				new EnergyDto(energies.UsageWh, today.DailyUsage.IsAccurate),
				allAbout.HasBatteries
					? new EnergyDto(energies.BatteryContributionToLoadsWh, batteryChargedIsAccurate)
					: null,
				new EnergyDto(energies.GridContributionToLoadsWh, today.DailyBought.IsAccurate),
				allAbout.HasSolar
					? new EnergyDto(energies.SolarContributionToLoadsWh,
						today.DailyGeneration.IsAccurate && today.DailySold.IsAccurate && batteryChargedIsAccurate)
					: null);
		}
	}
}
