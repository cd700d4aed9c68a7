/*
 * Builds the dashboard views for one site: its device list, the live energy flow, battery and
 * renewable gauges, status messages, banners, daily and monthly histories, offline inverters and
 * access flags. Data comes from the site, product, specification, user and telemetry repositories
 * and is merged by an aggregator that the factory picks for the site's device list. Most
 * site-level readers follow the same path: load devices with GetSiteDevicesAsync, get the
 * aggregator, run ProcessSiteOverview, and return null when the overview has no DataForDashboard.
 * The balanced energy flow built from that overview feeds the battery status and the status
 * message, so the flow step must come first. Monthly charts and reports re-balance each month
 * through EnergyBalancer before splitting or ordering the months. The service keeps no per-call
 * state in fields, only injected dependencies and two constants.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NodaTime;
using NodaTime.Extensions;
using NodaTime.Text;
using NodaTime.TimeZones;
using Quanotia.Batteries;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Dashboard.ViewModels;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.Telemetry.SystemStatus;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using Quanotia.Dashboard;
using Quanotia.Dashboard.Cumulative;
using Quanotia.Data;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Data.Repositories;
using Quanotia.Data.TelemetryRepository;
using Quanotia.Extensions.Logging;
using Quanotia.Services.SiteOverview;
using Quanotia.Toggles;
using Quanotia.Units;
using Quanotia.Utils;
using UserType = Quanotia.Dashboard.UserType;

#endregion

namespace Quanotia.Services {
	// ReSharper disable once UnusedType.Global
	public partial class SiteDashboardService : ISiteDashboardService {
		/// <summary>
		/// Dependencies are set once in the constructor and never reassigned. Because the
		/// constructor rejects null for each of them, no method checks these fields for null before
		/// use.
		/// </summary>
		private readonly IProductDbRepository productDbRepository;
		private readonly ISiteRepository siteRepository;
		private readonly ISpecificationRepository specificationRepository;
		private readonly IClock clock;
		private readonly ITelemetryRepository telemetryRepository;
		private readonly IUserRepository userRepository;
		private readonly ILoggerService loggerService;
		private readonly ISettingChangeService settingChangeService;
		private readonly ISiteCoordinatorService siteCoordinatorService;
		private readonly ISiteConfigurationAggregatorFactory siteConfigurationAggregatorFactory;

		/// <summary>
		/// Imbalance in Wh tolerated by EnergyBalancer before it adjusts monthly figures, for
		/// example 100 Wh between inputs and outputs.
		/// </summary>
		public const int AcceptableImbalanceWh = 100;

		/// <summary>
		/// Each dependency is checked in the order of the assignments below. The first null
		/// argument throws ArgumentNullException carrying that argument's name, so no instance is
		/// created with a missing dependency.
		/// </summary>
		public SiteDashboardService(IProductDbRepository productDbRepository, ISiteRepository siteRepository,
			ISpecificationRepository specificationRepository, IClock clock, ITelemetryRepository telemetryRepository,
			IUserRepository userRepository, ISiteConfigurationAggregatorFactory siteConfigurationAggregatorFactory,
			ILoggerService loggerService, ISettingChangeService settingChangeService,
			ISiteCoordinatorService siteCoordinatorService) {
			this.productDbRepository = productDbRepository ?? throw new ArgumentNullException(nameof(productDbRepository));
			this.siteRepository = siteRepository ?? throw new ArgumentNullException(nameof(siteRepository));
			this.specificationRepository = specificationRepository ?? throw new ArgumentNullException(nameof(specificationRepository));
			this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
			this.telemetryRepository = telemetryRepository ?? throw new ArgumentNullException(nameof(telemetryRepository));
			this.userRepository = userRepository ?? throw new ArgumentNullException(nameof(userRepository));
			this.siteConfigurationAggregatorFactory = siteConfigurationAggregatorFactory ?? 
				throw new ArgumentNullException(nameof(siteConfigurationAggregatorFactory));
			this.loggerService = loggerService ?? throw new ArgumentNullException(nameof(loggerService));
			this.settingChangeService = settingChangeService ?? throw new ArgumentNullException(nameof(settingChangeService));
			this.siteCoordinatorService = siteCoordinatorService ?? throw new ArgumentNullException(nameof(siteCoordinatorService));
		}


		/// <summary>
		/// Returns the lightweight per-device view used by the banner readers: serial number,
		/// dashboard data made from the converted latest status, and phase placement. No
		/// specification, product or telemetry lookup runs here, and nothing is caught inside the
		/// loop, so any exception from the conversion reaches the caller.
		/// </summary>
		public async Task<List<BaseAboutDevice>> GetSiteDevicesBaseAsync(string publicSiteId, string loggedInUserId,
			CancellationToken cancellationToken) {
			// The site is loaded for the logged-in user and the public site id, through the same
			// repository call that GetSiteDevicesAsync uses.
			var site = await siteRepository
				.GetSiteInfoForAppDashboardAsync(loggedInUserId, publicSiteId, cancellationToken).ConfigureAwait(false);

			// A site that resolves to zero devices is reported as not found. Callers rely on the
			// list being non-empty, for example First() in the banner.
			if (site.Devices.Count == 0) {
				throw new Exception("No site found with site id " + publicSiteId);
			}

			var siteDevices = new List<BaseAboutDevice>();
			// One entry is produced per device, in the order site.Devices returns them.
			foreach (var device in site.Devices) {
				Contracts.Telemetry.SystemStatus.SystemStatus systemStatus =
					device.LatestSystemStatus != null ? device.LatestSystemStatus.ConvertStatus() : null;
				
				// A device with no latest status passes null to DataForDashboard.Make.
				siteDevices.Add(new BaseAboutDevice(device.SerialNumber, DataForDashboard.Make(systemStatus),
					device.Phase, device.PhaseRole));
			}

			return siteDevices;
		}

		/// <summary>
		/// Loads the same site record as the base variant, then expands each device through
		/// Helper.GetDeviceDetails, which also receives the specification, product, clock and
		/// telemetry dependencies. Devices are expanded one at a time, and each is awaited before
		/// the next starts. Most site-level readers in this class begin here, so its cost and its
		/// failure rules carry over to all of them.
		/// </summary>
		public async Task<List<AllAboutDevice>> GetSiteDevicesAsync(string publicSiteId, string loggedInUserId,
			CancellationToken cancellationToken) {
			var site = await siteRepository
				.GetSiteInfoForAppDashboardAsync(loggedInUserId, publicSiteId, cancellationToken).ConfigureAwait(false);

			// Same empty-site rule as the base variant: zero devices throws instead of returning
			// an empty list.
			if (site.Devices.Count == 0) {
				throw new Exception("No site found with site id " + publicSiteId);
			}

			var siteDevices = new List<AllAboutDevice>();
			foreach (var device in site.Devices) {
				// Every exception type is caught per device, so the loop always continues to the
				// next device.
				try {
					siteDevices.Add(await Helper.GetDeviceDetails(device, loggedInUserId, specificationRepository,
							productDbRepository, clock, telemetryRepository, cancellationToken)
						.ConfigureAwait(false));
				} catch (Exception exception) {
					// Logs a context exception naming the device and site first, then the original
					// exception, because the original one carries no site identifiers.
					loggerService.TrackException(new Exception("Error running GetDeviceDetails for device '" +
					                                           device.SerialNumber + "' of site '" + publicSiteId + "'."));
					loggerService.TrackException(exception);

					// A device whose details fail is still listed, with zero energies and the
					// server's local date. This way one bad device does not hide the rest of the
					// site.
					siteDevices.Add(new AllAboutDevice(
						device.SerialNumber,
						null,
						device,
						null,
						null,
						DateTime.Now.ToLocalDateTime().Date, false, false, new WattHour(0),
						null, false, new WattHour(0), null));
				}
			}

			// The list has exactly one entry per device in site.Devices order, whether or not that
			// device's details loaded.
			return siteDevices;
		}

		/// <summary>
		/// Assembles the full live snapshot in one pass: overview, extended flow, balanced flow,
		/// battery status, renewable gauge, status message and home-today widget. It follows the
		/// same order as GetAppDashboardLiveDataAsync but differs in the gauge variant and in the
		/// widget gate. The two can therefore return different gauge and widget values for the same
		/// site at the same moment.
		/// </summary>
		public async Task<AppDashboardLiveSiteInfoDto> GetSiteInfoAsync(
			string publicSiteId, string loggedInUserId, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled,
			int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			// The aggregator is chosen from the site id and the expanded device list, and every
			// later step in this method uses this one instance.
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			// Null dashboard data means no site-wide status could be formed, and callers receive
			// null.
			if (allAbout.DataForDashboard == null)
				return null;

			// The extended flow is built from the merged dashboard data plus the battery and
			// connected-PV flags. Helper.GetEnergyFlowFromParts then balances it against every
			// device's specification, the site export limit and the optional global limit.
			var energyFlowExtended = EnergyFlowFactory.BuildForViewModels(
				allAbout.DataForDashboard, allAbout.HasBatteries,
				allAbout.HasSupportForConnectedPV);
			var flow = Helper.GetEnergyFlowFromParts(allAbout.PublicSiteId, energyFlowExtended,
				allAbout.DeviceDetails.Select(d => d.Specification).ToList(),
				allAbout.DataForDashboard?.SiteExportLimitW, globalCurrentGridExportLimit);

			// Battery status takes the balanced flow, so it has to run after the flow step. The
			// mismatch-day count is passed through unchanged.
			var battery = siteAggregator.ProcessSiteBatteryStatus(allAbout, flow,
				numberOfConsecutiveDaysBatteriesMismatchedToDisabled);
			// AC-coupled sites get no renewable gauge. This path uses the variant that keeps
			// today's cache row, while the live path further down uses the completed-days variant.
			var renewable = allAbout.IsAcCoupledMode ?
				null :
				await GetRenewableGaugeInternalIncludeTodayAsync(publicSiteId, loggedInUserId, siteDevices, cancellationToken)
					.ConfigureAwait(false);
			// The status message also reads the balanced flow's battery and grid status strings.
			var statusMessage = await GetSiteStatusMessageAsync(allAbout, flow, cancellationToken)
				.ConfigureAwait(false);
			// Calls the unguarded variant directly. Unlike GetYourHomeTodayAsync, it does not
			// check the load-contributor support date first.
			var yourHomeToday = await GetYourHomeTodayWithoutJudgmentAsync(allAbout, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			// Coupling is judged from the per-device list rather than from the merged overview.
			var isShCoupled = SiteOverviewHelper.AreAnyDevicesShCoupled(siteDevices);

			var liveSiteInfo = new AppDashboardLiveSiteInfoDto(statusMessage, yourHomeToday, flow, battery,
				renewable, isShCoupled);
			return liveSiteInfo;
		}

		/// <summary>
		/// Delegates to the shared live builder with debug collection off and discards the debug
		/// container. It returns null under the same condition as the builder, which is when the
		/// overview has no site-wide dashboard data.
		/// </summary>
		public async Task<AppDashboardLiveSiteInfoDto> GetLiveSiteInfoAsync(string publicSiteId, string loggedInUserId,
			int numberOfConsecutiveDaysBatteriesMismatchedToDisabled,
			int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default) {
			var (liveSiteInfo, debugContainer) = await GetAppDashboardLiveDataAsync(loggedInUserId, publicSiteId,
					numberOfConsecutiveDaysBatteriesMismatchedToDisabled, globalCurrentGridExportLimit, false,
					cancellationToken)
				.ConfigureAwait(false);
			return liveSiteInfo;
		}

		/// <summary>
		/// Returns only the balanced flow. The battery, gauge and message steps are skipped, so the
		/// cost is one device load plus the flow build.
		/// </summary>
		public async Task<EnergyFlowDto> GetSiteEnergyFlowAsync(string publicSiteId, string loggedInUserId,
			int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (allAbout.DataForDashboard == null)
				return null;
			
			// Synchronous despite the Async name; it builds the extended flow and balances it
			// against the device specifications and export limits.
			var flow = GetSiteEnergyFlowAsync(allAbout, globalCurrentGridExportLimit);
			return flow;
		}


		/// <summary>
		/// Returns the extended flow straight from EnergyFlowFactory, without the
		/// Helper.GetEnergyFlowFromParts step. No device specification or export limit is passed
		/// in, so this result is not the balanced flow the other readers return.
		/// </summary>
		public async Task<EnergyFlowExtendedDto> GetSiteEnergyFlowExtendedAsync(string publicSiteId,
			string loggedInUserId, int? globalCurrentGridExportLimit = null,
			CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (allAbout.DataForDashboard == null)
				return null;
			
			var flow = EnergyFlowFactory.BuildForViewModels(
				allAbout.DataForDashboard, allAbout.HasBatteries,
				allAbout.HasSupportForConnectedPV);
			return flow;
		}

		/// <summary>
		/// Builds the balanced flow through the internal overload and passes it to the aggregator's
		/// battery status step. This is the same flow-then-battery order the live snapshot uses.
		/// </summary>
		public async Task<BatteryStatusDto> GetSiteBatteryStatusAsync(
			string publicSiteId, string loggedInUserId, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled,
			int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (allAbout.DataForDashboard == null)
				return null;

			var flow = GetSiteEnergyFlowAsync(allAbout, globalCurrentGridExportLimit);
			var battery = siteAggregator.ProcessSiteBatteryStatus(allAbout, flow,
				numberOfConsecutiveDaysBatteriesMismatchedToDisabled);
			return battery;
		}

		/// <summary>
		/// Unlike the other site-level readers, this one returns no early null when the overview
		/// lacks dashboard data; only AC-coupled mode yields null. It uses the gauge variant that
		/// reads only caches dated before the site's local midnight.
		/// </summary>
		public async Task<RenewableGaugeDto> GetRenewableGaugeAsync(string publicSiteId, string loggedInUserId,
			CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			var renewable = allAbout.IsAcCoupledMode ?
				null :
				await GetRenewableGaugeInternalAsync(publicSiteId, loggedInUserId, siteDevices, cancellationToken)
					.ConfigureAwait(false);
			return renewable;
		}

		/// <summary>
		/// Both 7-day readers share GetSiteNDayHistoryRawAsync and pass the same day count, 7, to
		/// the shaping helper. They differ only in the Helper method used and in the DTO returned.
		/// </summary>
		public async Task<SystemHistoryDto> GetSite7DayHistoryAsync(string publicSiteId, string loggedInUserId,
			CancellationToken cancellationToken = default) {
			var (allAboutSite, totals) = await GetSiteNDayHistoryRawAsync(
				publicSiteId, loggedInUserId, 7, cancellationToken).ConfigureAwait(false);
			var siteHistory = Helper.GetSiteSystemHistoryFromTotalsDto(allAboutSite, totals, 7);
			return siteHistory;
		}

		public async Task<AppDashboardSiteHistoryDto> GetSite7DayHistoryAppAsync(string publicSiteId,
			string loggedInUserId, CancellationToken cancellationToken = default) {
			var (allAboutSite, totals) = await GetSiteNDayHistoryRawAsync(
				publicSiteId, loggedInUserId, 7, cancellationToken).ConfigureAwait(false);
			var siteHistory =
				Helper.GetDashboardSiteHistoryFromTotalsDto(allAboutSite, totals, 7);
			return siteHistory;
		}

		/// <summary>
		/// Builds today's usage, generation, bought and sold totals for the whole site. Each device
		/// is read for its own local today, the rows are merged by the aggregator's N-day history
		/// with a span of 1, and only the first shaped daily row is used. There is no
		/// null-dashboard check here, so figures are returned even when the overview has no
		/// dashboard data.
		/// </summary>
		public async Task<AppDashboardSiteTodayUsageDto> GetSiteTodayUsageAppAsync(
			string publicSiteId, string loggedInUserId,
			CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator =
				siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);

			var siteTotalsPerDevice =
				new List<(AllAboutDevice, IEnumerable<TotalsDto>)>();

			foreach (var device in siteDevices) {
				// The date comes from each device's TodaysDateInLocalTime, so devices in one site
				// are each read for their own local day.
				var topTotals = await productDbRepository
					.GetTodayTotalsDtoTrustedAsync(device.SerialNumber, device.TodaysDateInLocalTime, cancellationToken)
					.ConfigureAwait(false);
				// Today's single totals row is wrapped as a one-element sequence to reuse the
				// N-day aggregation with a span of 1.
				siteTotalsPerDevice.Add((device, new[] {topTotals}));
			}

			var totals =
				siteAggregator.ProcessSiteNDayHistory(publicSiteId, siteTotalsPerDevice, 1);
			// The overview is built after the history but from the same device list, and it is
			// only used to shape the totals below.
			var allAboutSite = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			// Overview and merged totals go to the helper together, and only the first row of its
			// result is read.
			var potentiallyIncompleteDailySiteTotalsDtos =
				Helper.PotentiallyIncompleteDailyTotals(allAboutSite, totals);

			// No totals row leaves every usage figure null rather than zero.
			var dailyUsage = potentiallyIncompleteDailySiteTotalsDtos.FirstOrDefault();
			var siteUsage = new AppDashboardSiteTodayUsageDto(
				dailyUsage?.DailyUsage.Wh,
				dailyUsage?.DailyGeneration.Wh,
				dailyUsage?.DailyBought.Wh,
				dailyUsage?.DailySold.Wh
			);

			return siteUsage;
		}

		/// <summary>
		/// Builds one site-level banner from the lightweight device list. It fetches the address,
		/// one banner specification per device in site order, and a display name, then lets the
		/// aggregator chosen for the whole device list merge them.
		/// </summary>
		public async Task<BannerInfoDto> GetSiteBannerInfoAsync(
			string siteSystemId, string loggedInUserId, bool loggedUserIsHomeOwner,
			CancellationToken cancellationToken) {
			var siteDevices =
				await GetSiteDevicesBaseAsync(siteSystemId, loggedInUserId, cancellationToken)
					.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(siteSystemId, siteDevices);
			// The address lookup takes only the site id, not the user id.
			var address = await siteRepository.GetSiteAddressTrustedAsync(siteSystemId)
				.ConfigureAwait(false);
			var deviceBannerDetails = new List<DashboardBannerSpecification>();
			foreach (var device in siteDevices) {
				deviceBannerDetails.Add(await specificationRepository.GetDashboardBannerAsync(loggedInUserId,
					device.SerialNumber).ConfigureAwait(false)); // All products in site
			}

			string displayName;
			// Whether the user is the home owner is decided by the caller, not checked here. It
			// selects whose name is shown: the user's own full name, or an owner name from the
			// product record.
			if (loggedUserIsHomeOwner) {
				var userDetails = await userRepository.GetUserDataAsync(loggedInUserId, cancellationToken)
					.ConfigureAwait(false);
				displayName = userDetails.FullName;
			}
			else {
				// The non-owner name comes from the first device's owner only.
				var productInfo = await productDbRepository
					.GetProductWithOwnerAsync(siteDevices.First().SerialNumber, loggedInUserId)
					.ConfigureAwait(false);
				// With no owner record, both parts are null and the name becomes a single space.
				displayName = productInfo?.FirstNameOwner + " " + productInfo?.LastNameOwner;
			}

			var returnData = siteAggregator.ProcessBannerInfo(siteSystemId, displayName, address, deviceBannerDetails);
			return returnData;
		}

		/// <summary>
		/// Builds the per-product banner. Each device gets its own banner from GetBannerProducts,
		/// and the site DTO copies the address, the first product's customer name and a product
		/// list in device order.
		/// </summary>
		public async Task<SiteBannerInfoDto> GetSiteBannerInfoWithProductsAsync(
			string siteSystemId, string loggedInUserId, bool loggedUserIsHomeOwner,
			CancellationToken cancellationToken) {
			var returnData = new SiteBannerInfoDto {SiteId = siteSystemId};
			var siteDevices =
				await GetSiteDevicesBaseAsync(siteSystemId, loggedInUserId, cancellationToken)
					.ConfigureAwait(false);
			var address = await siteRepository.GetSiteAddressTrustedAsync(siteSystemId)
				.ConfigureAwait(false);

			var deviceBannerDetails = new List<(string, DashboardBannerSpecification)>();
			foreach (var device in siteDevices) {
				deviceBannerDetails.Add((device.SerialNumber,
					await specificationRepository.GetDashboardBannerAsync(loggedInUserId,
						device.SerialNumber).ConfigureAwait(false)));
			}

			// Banner specifications are paired with serial numbers so that GetBannerProducts can
			// match each product back to its own specification.
			var siteBannerProducts = await GetBannerProducts(loggedInUserId, loggedUserIsHomeOwner, siteSystemId, address,
				siteDevices, deviceBannerDetails, cancellationToken).ConfigureAwait(false);

			// A null formatted address is sent as an empty string.
			returnData.Address = address.FormattedAddress ?? "";
			// The customer name is taken from the first product's banner; it is empty when there
			// are none.
			returnData.CustomerName = (siteBannerProducts?.Count > 0) ? siteBannerProducts.First().Item2.CustomerName : "";
			// Each product entry takes its capacities, model and display names from its banner,
			// and its serial from the first item of the pair.
			returnData.Products = siteBannerProducts.Select(p => new SiteBannerProductInfoDto {
				BatteryCapacitykWh = p.Item2.BatteryCapacitykWh,
				BatteryCapacityWattHours = p.Item2.BatteryCapacityWattHours,
				ModelName = p.Item2.ModelName,
				ProductDisplayname = p.Item2.ProductDisplayname,
				SerialNumber = p.Item1
			}).ToList();
			return returnData;
		}

		/// <summary>
		/// Accepts either a site id or a serial number. When both are given the site id wins and
		/// the serial is not used. For example, a blank site id with serial "X" resolves the site
		/// from "X" before the live build runs.
		/// </summary>
		public async Task<AppDashboardDebugLiveSiteInfoContainerDto> GetAppDashboardLiveDebugDataAsync(
			string loggedInUserId, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled, string publicSiteId = null,
			string serialNumber = null, int? globalCurrentGridExportLimit = null,
			CancellationToken cancellationToken = default) {
			if (string.IsNullOrWhiteSpace(publicSiteId) && string.IsNullOrWhiteSpace(serialNumber)) {
				throw new ArgumentNullException("Please supply either a Site ID or Serial Number.");
			}

			// When only a serial is given, the site is resolved from it first.
			if (string.IsNullOrWhiteSpace(publicSiteId)) {
				// This lookup runs with CancellationToken.None, so the caller's token does not
				// cancel it. The later live build does receive the caller's token.
				publicSiteId =
					await siteRepository.GetPublicSiteIdAsync(loggedInUserId, serialNumber, CancellationToken.None)
						.ConfigureAwait(false);
			}

			// Debug collection is switched on here. The live half of the tuple is dropped, and the
			// container is returned even when the site has no dashboard data, in which case it
			// ends with the error row.
			var (liveSiteInfo, debugContainer) = await GetAppDashboardLiveDataAsync(loggedInUserId, publicSiteId,
					numberOfConsecutiveDaysBatteriesMismatchedToDisabled, globalCurrentGridExportLimit, true,
					cancellationToken)
				.ConfigureAwait(false);
			return debugContainer;
		}
		
		/// <summary>
		/// Always returns a SiteProducts whose Site entry carries the site id as its name and is
		/// marked as selected. The product list starts empty and is replaced only when the
		/// repository returns at least one serial number for this user.
		/// </summary>
		public async Task<SiteProducts> GetSiteProductsWithSiteAsync(string publicSiteId, string userId) {

			SiteProducts result = new SiteProducts();
			result.Site = new Contracts.Api.AppDashboard.SiteProduct {
				Name = publicSiteId,
				IsSelected = true
			};
			result.Products = new List<SiteProduct>();
			//if the userId is null, we cannot continue. This happens
			//when the user is already logged-out from the web
			if (string.IsNullOrEmpty(userId))
				return result; 

			// Serial numbers are read for the given site and user, and batteryInfos below uses the
			// same pair in reversed argument order.
			var products = await siteRepository
				.GetSiteSerialNumbersAsync(publicSiteId, userId)
				.ConfigureAwait(false);

			var batteryInfos = await siteRepository.GetBatteryInfo(userId, publicSiteId).ConfigureAwait(false);

			// batteryInfos is fetched even when there are no products, but it is only used when
			// there is at least one.
			if (products.Count > 0) {
				result.Products = Helper.BuildSiteProducts(products, batteryInfos);
			}

			return result;
		}
		
		/// <summary>
		/// Returns the overview's merged dashboard data as it is. No flow, balancing, battery or
		/// gauge step runs, so this shows the input that those steps would receive.
		/// </summary>
		public async Task<DataForDashboard> GetDebugDataForDashboard(string publicSiteId, string loggedInUserId,
			CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (allAbout.DataForDashboard == null) {
				return null;
			}
			
			return allAbout.DataForDashboard;
		}

		/// <summary>
		/// Lists offline products grouped by model. Each product's display name comes from the
		/// specification repository. Products named "Smart Hybrid" are keyed as model, underscore
		/// and detail, so variants with different details form separate groups. The prefix up to
		/// the first underscore is then stripped from every group key.
		/// </summary>
		public async Task<List<ProductInfoLightVM>> GetSiteOfflineInvertersAsync(string loggedInUserId,
			string publicSiteId) {
			var products = await siteRepository
				.GetSiteProducts(publicSiteId, loggedInUserId).ConfigureAwait(false);
			
			var retDataNoGroups = products.Select(p => {
				// .Result blocks this thread on each display-name lookup, once per product.
				var (productName, moreProductName) = specificationRepository.GetDisplayName(p.Number, loggedInUserId).Result;
				// Online status is derived from the last status timestamp alone.
				var isOnline = Helper.IsOnline(p.LastSystemStatusReceived);

				return new ProductInfoLightVM {
					Number = p.Number,
					Model = productName == "Smart Hybrid" ? $"{p.Model}_{moreProductName}" : productName,
					ModelName = moreProductName,
					IsOnline = isOnline
				};
			}).Where(p => !p.IsOnline)
			.ToList();

			// Each group becomes one entry. Its serials are joined with ", " in their original
			// order, and Number holds the smallest Number in the group by that type's ordering.
			// Model and NumberDisplay are set on these entries, but ModelName and IsOnline are
			// not.
			var retData = retDataNoGroups.GroupBy(p => p.Model)
				.Select(p => new ProductInfoLightVM()
				{
					Model = p.Key,
					NumberDisplay = string.Join(", ", p.Select(s => s.Number)),
					Number = p.Min(f => f.Number)
				}).ToList();

			if (retData != null && retData.Count > 0)
			{
				foreach (var rData in retData)
				{
					// Strips everything up to and including the first underscore, so "SH_X"
					// becomes "X". If there is no underscore, IndexOf returns -1 and Substring(0)
					// keeps the whole model.
					rData.Model = rData.Model.Substring((rData.Model.IndexOf("_") + 1));
				}
			}
			return retData;
		}

		/// <summary>
		/// Thin pass-through to the repository. Its parameters are user id then site id, the
		/// reverse of the GetSiteInfoAsync overload that returns the live DTO, so a call with
		/// swapped strings still compiles.
		/// </summary>
		public async Task<SiteInfoDto> GetSiteInfoAsync(string loggedInUserId, string siteId) {
			return await siteRepository.GetSiteInfoAsync(loggedInUserId, siteId).ConfigureAwait(false);
		}

		/// <summary>
		/// Merges first, then sets the site role using the product serial number, not the site id.
		/// If the merge throws, the role call does not run.
		/// </summary>
		public async Task MergeProductsToSiteAsync(string siteId, string product, string loggedInUser) {
			await siteRepository.MergeProductsToSiteAsync(siteId, product)
				.ConfigureAwait(false);

			// The site role is set only after the merge call completes.
			await siteCoordinatorService.SetSiteRoleBySerialNumberAsync(loggedInUser, product);					
		}

		/// <summary>
		/// Builds the access summary for a site for the logged-in user. The public site id is
		/// stored in the DTO's SerialNumber field.
		/// </summary>
		public async Task<ProductMasterDTO> GetSiteProductDtoAsync(string publicSiteId, string loggedInUserId) {
			var userSiteAccess = await siteRepository.GetSiteAccessDetailsAsync(publicSiteId, loggedInUserId)
				.ConfigureAwait(false);

			// Null means the user has no access record for this site.
			if (userSiteAccess == null)
				return null;

			// Admin access requires the installer-company user type and nothing else. User-access
			// management is granted to an installer company, or when the logged-in user id equals
			// the product owner id or the maintaining installer id. The electrical,
			// device-control, network and monitor flags copy the read permissions directly.
			var productMaster = new ProductMasterDTO {
				SerialNumber = publicSiteId,
				IsOnline = userSiteAccess.IsOnline,
				ProductOwnerId = userSiteAccess.ProductOwnerId,
				HasAccessToAdmin = userSiteAccess.UserType == UserType.InstallerCompany,
				HasAccessToElectrical = userSiteAccess.HasElectricalRead,
				HasAccessToDeviceControl = userSiteAccess.HasDeviceControlRead,
				HasAccessToNetwork = userSiteAccess.HasNetworkRead,
				HasAccessToMonitor = userSiteAccess.HasMonitorRead,
				HasAccessToUserAccess = userSiteAccess.UserType == UserType.InstallerCompany ||
				                        userSiteAccess.ProductOwnerId == loggedInUserId ||
                                        userSiteAccess.MaintainingInstallerId == loggedInUserId
			};
			// Charts need monitor read access. Owners additionally need analysis access, while any
			// non-owner type passes that second check. The feature toggle must also be on.
			// Analysis access mirrors the same result.
			var hasAccessToCharts = userSiteAccess.HasMonitorRead &&
				(userSiteAccess.HasAnalysis || userSiteAccess.UserType != UserType.HomeUser) &&
				new SiteChartFeature().FeatureEnabled;
			productMaster.HasAccessToCharts = hasAccessToCharts;
			productMaster.HasAccessToAnalysis = hasAccessToCharts;
			return productMaster;
		}

		/// <summary>
		/// Builds the app's monthly chart. Per-device monthly data is read for 24 months ending at
		/// the site's local today, merged by the aggregator, and reshaped by the app formatter,
		/// whose one-year split is inclusive on both sides. Devices are taken from the overview's
		/// DeviceDetails and queried one after another.
		/// </summary>
		public async Task<AppDashboardMonthlySiteHistoryDto> GetMonthlyChartAsync(string publicSiteId,
			string loggedInUserId, CancellationToken cancellationToken) {
			await Task.CompletedTask.ConfigureAwait(false);


			var siteDevices = await GetSiteDevicesAsync(
				publicSiteId, loggedInUserId, cancellationToken).ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (allAbout.DataForDashboard == null)
				return null;

			var todaysDateInLocalTime = allAbout.TodaysDateInLocalTime;
			// The window reaches 24 months back from the site's local today. The same start value
			// is passed both as the range start and as the query start.
			var start = todaysDateInLocalTime.Minus(Period.FromMonths(24));
			var deviceHistories = new List<(AllAboutDevice allAboutDevice, IEnumerable<MonthlySiteDataDto> months)>();
			foreach (var device in allAbout.DeviceDetails) {
				// The boolean argument is true for both chart readers and false for both reports;
				// what it switches is decided inside the repository.
				var data = await productDbRepository.GetMonthlySiteDataAsync(loggedInUserId,
					device.SerialNumber,start,
					start, todaysDateInLocalTime, true, cancellationToken).ConfigureAwait(false);
				deviceHistories.Add((device, data));
			}

			// The aggregator merges the per-device month sequences into one site sequence, with
			// the devices listed in DeviceDetails order.
			var siteData = siteAggregator.ProcessMonthlySiteDataDto(deviceHistories);

			return MonthlySiteDataDtoToAppDashboardFormat(allAbout, siteData);
		}



		/// <summary>
		/// Reads the same 24-month data as GetMonthlyChartAsync; only the final reshaping differs.
		/// It uses the web formatter, which has an exclusive one-year boundary and plain month
		/// labels, never "Current".
		/// </summary>
		public async Task<AppDashboardMonthlySiteHistoryDto> GetMonthlyChartAsyncByWeb(string publicSiteId,
			string loggedInUserId, CancellationToken cancellationToken) {
			await Task.CompletedTask.ConfigureAwait(false);


			var siteDevices = await GetSiteDevicesAsync(
				publicSiteId, loggedInUserId, cancellationToken).ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (allAbout.DataForDashboard == null)
				return null;

			var todaysDateInLocalTime = allAbout.TodaysDateInLocalTime;
			var start = todaysDateInLocalTime.Minus(Period.FromMonths(24));
			var deviceHistories = new List<(AllAboutDevice allAboutDevice, IEnumerable<MonthlySiteDataDto> months)>();
			foreach (var device in allAbout.DeviceDetails) {
				var data = await productDbRepository.GetMonthlySiteDataAsync(loggedInUserId,
					device.SerialNumber, start,
					start, todaysDateInLocalTime, true, cancellationToken).ConfigureAwait(false);
				deviceHistories.Add((device, data));
			}

			var siteData = siteAggregator.ProcessMonthlySiteDataDto(deviceHistories);

			return MonthlySiteDataDtoToAppDashboardFormatByWeb(allAbout, siteData);
		}


		/// <summary>
		/// Produces the monthly report between optional start and end dates. It returns null when
		/// there is no dashboard data and an empty container when load contributors were never
		/// supported. Otherwise each queried month is balanced and returned newest first.
		/// </summary>
		public async Task<AppDashboardMonthlyReportContainerDto> GetMonthlyReportAsync(string publicSiteId,
			string loggedInUserId, string start = null, string end = null, CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (allAbout.DataForDashboard == null)
				return null;

			// A site without a support date gets an empty container rather than null. Null is
			// reserved for a site with no dashboard data.
			if (!allAbout.SupportsLoadContributorsSince.HasValue) {
				return new AppDashboardMonthlyReportContainerDto(null);
			}
			var pattern = LocalDatePattern.CreateWithInvariantCulture("yyyy-MM-dd");
			// Dates must be "yyyy-MM-dd" in the invariant culture. Parse(...).Value throws on
			// malformed input. An empty end defaults to the site's local today, and an empty start
			// defaults to 24 months before end.
			var endLocal = string.IsNullOrWhiteSpace(end) ? allAbout.TodaysDateInLocalTime : pattern.Parse(end).Value;
			// A given start is not checked against end. If start is later than end, the range
			// handed to the repository is simply inverted.
			var startLocal = string.IsNullOrWhiteSpace(start) ? endLocal.Minus(Period.FromMonths(24)) : pattern.Parse(start).Value;
			// The query start is clamped to the load-contributor support date, while startLocal is
			// still passed as the requested range start. Months before support are therefore
			// requested but not queried.
			var startQueryLocal = LocalDate.Max(allAbout.SupportsLoadContributorsSince.Value, startLocal);
			var deviceHistories =
				new List<(AllAboutDevice allAboutDevice, IEnumerable<MonthlySiteDataDto> months)>();
			foreach (var device in allAbout.DeviceDetails) {
				var data =
					await productDbRepository.GetMonthlySiteDataAsync(
						loggedInUserId, device.SerialNumber, startLocal, startQueryLocal, endLocal, false,
						cancellationToken).ConfigureAwait(false);
				deviceHistories.Add((device, data));
			}

			var siteData = siteAggregator.ProcessMonthlySiteDataDto(deviceHistories);

			return MonthlySiteDataDtoToAppDashboardReportFormat(allAbout, siteData);
		}

		/// <summary>
		/// Same as the report above, but without the support-date gate or clamp. Sites that never
		/// supported load contributors still get data, and the report formatter still balances
		/// every month with the adjustment switched on.
		/// </summary>
		public async Task<AppDashboardMonthlyReportContainerDto> GetMonthlyReportWithoutConfigAsync(string publicSiteId,
			string loggedInUserId, string start = null, string end = null, CancellationToken cancellationToken = default) {
			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (allAbout.DataForDashboard == null)
				return null;

			var pattern = LocalDatePattern.CreateWithInvariantCulture("yyyy-MM-dd");
			// Uses the same date parsing and defaults as GetMonthlyReportAsync, so malformed dates
			// throw here in the same way.
			var endLocal = string.IsNullOrWhiteSpace(end) ? allAbout.TodaysDateInLocalTime : pattern.Parse(end).Value;
			// Same defaults as the report above, but with no clamp to a support date. startLocal
			// is used as both the range start and the query start.
			var startLocal = string.IsNullOrWhiteSpace(start) ? endLocal.Minus(Period.FromMonths(24)) : pattern.Parse(start).Value;
			var deviceHistories =
				new List<(AllAboutDevice allAboutDevice, IEnumerable<MonthlySiteDataDto> months)>();
			foreach (var device in allAbout.DeviceDetails) {
				var data =
					await productDbRepository.GetMonthlySiteDataAsync(
						loggedInUserId, device.SerialNumber, startLocal, startLocal, endLocal, false,
						cancellationToken).ConfigureAwait(false);
				deviceHistories.Add((device, data));
			}

			var siteData = siteAggregator.ProcessMonthlySiteDataDto(deviceHistories);

			return MonthlySiteDataDtoToAppDashboardReportFormat(allAbout, siteData);
		}
		
		/// <summary>
		/// Returns true only when a non-zero threshold is set, soc reaches it, at least one device
		/// on the site reports battery model "RB600", and the given status is not charging. For
		/// example, with threshold 98, a soc of 97 returns false before any lookup. A soc of 99
		/// with an RB600 device and a null status returns true.
		/// </summary>
		public async Task<bool> IsUpdateSocTo100(string siteId, decimal? batteryFullThreshold, decimal? soc, string status, string loggeduserId)
		{
		
			// A missing or zero threshold disables the 100% override. A missing SoC is compared as
			// 0, so it never reaches a positive threshold.
			if ((batteryFullThreshold == null) || (batteryFullThreshold == 0))
			{
				return false;
			}

			if ((soc ?? 0) < batteryFullThreshold)
			{
				return false;
			}

			// The per-device lookups run only after the cheap numeric checks pass, and each
			// product is fetched separately and awaited in turn.
			var products = await siteRepository.GetSiteProducts(siteId,loggeduserId).ConfigureAwait(false);
			var productSystemStatuses = new List<SystemStatus>();
			foreach (var prod in products)
			{
				var prodInfo = await productDbRepository.GetDeviceInfoForAppDashboardAsync(loggeduserId, prod.Number)
					.ConfigureAwait(false);

				// A product without a latest status adds null, and the model check above tolerates
				// that null.
				SystemStatus sstatus = (prodInfo.LatestSystemStatus == null)
					? null
					: prodInfo.LatestSystemStatus.ConvertStatus();
				productSystemStatuses.Add(sstatus);
			}

			// The override applies only when at least one device reports battery model "RB600" and
			// the status is not charging. The status check ignores case, and a null status counts
			// as not charging.
			if (productSystemStatuses.Select(p => p?.Battery?.BatteryModel).Any(p => p == "RB600")
			    && soc >= batteryFullThreshold && status?.ToLower() != BatteryStatusValue.Charging.ToString().ToLower())
			{
				return true;
			}
			return false;
			
		}
		/// <summary>
		/// Computes the 90-day, 30-day, 7-day and today renewable percentages from daily caches
		/// that may include today's row. Apart from the cache filter and the use of Select instead
		/// of loops, it matches GetRenewableGaugeInternalAsync, so a change to the windows or
		/// rounding applies to both.
		/// </summary>
		private async Task<RenewableGaugeDto> GetRenewableGaugeInternalIncludeTodayAsync(string publicSiteId,
			string loggedInUserId, List<AllAboutDevice> siteDevices, CancellationToken cancellationToken = default) {

			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);

			// The site's local date anchors every window, not the server clock. startOfToday is
			// midnight of that date as a DateTime with no kind.
			var todayLocalTime = await siteRepository.GetLocalDateAtSiteAsync(
				loggedInUserId, publicSiteId, cancellationToken).ConfigureAwait(false);
			DateTime startOfToday = todayLocalTime.ToDateTimeUnspecified().Date;

			var productsWithDailies = new List<ProductWithDailyCache>();
			foreach (var device in siteDevices) {
				try {
					var installSpecs =
						await specificationRepository.GetInstallationSpecAsync(loggedInUserId, device.SerialNumber)
							.ConfigureAwait(false);

					// Requests 90 + 1 daily caches so the 90-day window still has 90 full days
					// once today's row is trimmed or kept by the filter below.
					var dailyCaches = await productDbRepository.GetNDayProductDailyCacheTrustedAsync(
						device.SerialNumber, todayLocalTime,
						90 + 1, cancellationToken).ConfigureAwait(false);

					// Keeps caches dated at or before midnight of today. A row stamped exactly at
					// that midnight survives here and is the only kind of row the today batch
					// below can contain, whereas the other variant drops it with <.
					var productWithDailies = new ProductWithDailyCache(device.SerialNumber, device,
						installSpecs, dailyCaches.Where(d => d.Time <= startOfToday).ToList());

					productsWithDailies.Add(productWithDailies);
				}
				catch (Exception exception) {
					loggerService.TrackException(new Exception("Error collecting GetRenewableGaugeAsync data for device '" +
					                                           device.SerialNumber + "' of site '" + publicSiteId + "'."));
					loggerService.TrackException(exception);
					// One failing device abandons the whole gauge and returns null. No partial
					// percentage is built from the devices that did succeed.
					return null;
				}
			}

			// The 90-day figure uses the full filtered list. The 30-day, 7-day and today batches
			// are each cut from the previous batch, so every window is a subset of the wider one.
			// Reordering the steps would change which rows each window sees.
			var percent90DaysDouble = siteAggregator.ProcessSiteRenewablePercent(publicSiteId, productsWithDailies);
			// Convert.ToInt32 on a double rounds half to even. For example, 72.5 becomes 72 and
			// 73.5 becomes 74. A null percentage stays null instead of becoming 0.
			var percent90Days = percent90DaysDouble != null ? Convert.ToInt32(percent90DaysDouble) : (int?) null;

			// Counts back from midnight at the site's local date. The 30-day window therefore
			// holds caches dated from 30 days before today onwards.
			var thirtyDaysAgo = startOfToday.AddDays(-30).Date;
			// Each window copies the serial, device and installation specification unchanged and
			// only narrows DailyCaches. A cache stamped exactly at thirtyDaysAgo is kept because
			// the comparison is >=, and the same holds for sevenDaysAgo and startOfToday.
			var thirtyDayBatch = productsWithDailies.Select(prodData => new ProductWithDailyCache {
				SerialNumber = prodData.SerialNumber,
				BaseAboutDevice = prodData.BaseAboutDevice,
				InstallationSpecification = prodData.InstallationSpecification,
				DailyCaches = prodData.DailyCaches.Where(d => d.Time >= thirtyDaysAgo).ToList(),
			}).ToList();
			var percent30DaysDouble = siteAggregator.ProcessSiteRenewablePercent(publicSiteId, thirtyDayBatch);
			var percent30Days = percent30DaysDouble != null ? Convert.ToInt32(percent30DaysDouble) : (int?) null;

			var sevenDaysAgo = startOfToday.AddDays(-7).Date;
			var sevenDayBatch = thirtyDayBatch.Select(prodData => new ProductWithDailyCache {
				SerialNumber = prodData.SerialNumber,
				BaseAboutDevice = prodData.BaseAboutDevice,
				InstallationSpecification = prodData.InstallationSpecification,
				DailyCaches = prodData.DailyCaches.Where(d => d.Time >= sevenDaysAgo).ToList(),
			}).ToList();
			var percent07DaysDouble = siteAggregator.ProcessSiteRenewablePercent(publicSiteId, sevenDayBatch);
			var percent07Days = percent07DaysDouble != null ? Convert.ToInt32(percent07DaysDouble) : (int?) null;

			var todayBatch = sevenDayBatch.Select(prodData => new ProductWithDailyCache {
				SerialNumber = prodData.SerialNumber,
				BaseAboutDevice = prodData.BaseAboutDevice,
				InstallationSpecification = prodData.InstallationSpecification,
				DailyCaches = prodData.DailyCaches.Where(d => d.Time >= startOfToday).ToList(),
			}).ToList();
			var percentTodayDouble = siteAggregator.ProcessSiteRenewablePercent(publicSiteId, todayBatch);
			var percentToday = percentTodayDouble != null ? Convert.ToInt32(percentTodayDouble) : (int?) null;

			var renewable =
				new RenewableGaugeDto(publicSiteId, percentToday, percent07Days, percent30Days, percent90Days);

			return renewable;
		}

		/// <summary>
		/// Renewable gauge that uses only caches stamped before the site's local midnight for the
		/// 90-day figure. The narrower windows are cut from it with foreach loops instead of
		/// Select, which gives the same subsets in the same order.
		/// </summary>
		internal async Task<RenewableGaugeDto> GetRenewableGaugeInternalAsync(string publicSiteId,
			string loggedInUserId, List<AllAboutDevice> siteDevices, CancellationToken cancellationToken = default) {

			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);

			var todayLocalTime = await siteRepository.GetLocalDateAtSiteAsync(
				loggedInUserId, publicSiteId, cancellationToken).ConfigureAwait(false);
			DateTime startOfToday = todayLocalTime.ToDateTimeUnspecified().Date;

			var productsWithDailies = new List<ProductWithDailyCache>();
			foreach (var device in siteDevices) {
				try {
					var installSpecs =
						await specificationRepository.GetInstallationSpecAsync(loggedInUserId, device.SerialNumber)
							.ConfigureAwait(false);

					var dailyCaches = await productDbRepository.GetNDayProductDailyCacheTrustedAsync(
						device.SerialNumber, todayLocalTime,
						90 + 1, cancellationToken).ConfigureAwait(false);

					// Strict < drops today's cache, including one stamped exactly at local
					// midnight.
					var productWithDailies = new ProductWithDailyCache(device.SerialNumber, device,
						installSpecs, dailyCaches.Where(d => d.Time < startOfToday).ToList());

					productsWithDailies.Add(productWithDailies);
				}
				catch (Exception exception) {
					loggerService.TrackException(new Exception("Error collecting GetRenewableGaugeAsync data for device '" +
					                                           device.SerialNumber + "' of site '" + publicSiteId + "'."));
					loggerService.TrackException(exception);
					// As in the include-today variant, a single device failure makes the whole
					// gauge null.
					return null;
				}
			}

			var percent90DaysDouble = siteAggregator.ProcessSiteRenewablePercent(publicSiteId, productsWithDailies);
			var percent90Days = percent90DaysDouble != null ? Convert.ToInt32(percent90DaysDouble) : (int?) null;

			// Windows are measured from local midnight, so they count whole days back from the
			// start of the site's today.
			var thirtyDaysAgo = startOfToday.AddDays(-30).Date;
			var thirtyDayBatch = new List<ProductWithDailyCache>();
			foreach (var prodData in productsWithDailies) {
				thirtyDayBatch.Add(new ProductWithDailyCache {
					SerialNumber = prodData.SerialNumber,
					BaseAboutDevice = prodData.BaseAboutDevice,
					InstallationSpecification = prodData.InstallationSpecification,
					DailyCaches = prodData.DailyCaches.Where(d => d.Time >= thirtyDaysAgo).ToList(),
				});
			}

			var percent30DaysDouble = siteAggregator.ProcessSiteRenewablePercent(publicSiteId, thirtyDayBatch);
			var percent30Days = percent30DaysDouble != null ? Convert.ToInt32(percent30DaysDouble) : (int?) null;

			var sevenDaysAgo = startOfToday.AddDays(-7).Date;
			var sevenDayBatch = new List<ProductWithDailyCache>();
			foreach (var prodData in thirtyDayBatch) {
				sevenDayBatch.Add(new ProductWithDailyCache {
					SerialNumber = prodData.SerialNumber,
					BaseAboutDevice = prodData.BaseAboutDevice,
					InstallationSpecification = prodData.InstallationSpecification,
					DailyCaches = prodData.DailyCaches.Where(d => d.Time >= sevenDaysAgo).ToList(),
				});
			}

			var percent07DaysDouble = siteAggregator.ProcessSiteRenewablePercent(publicSiteId, sevenDayBatch);
			var percent07Days = percent07DaysDouble != null ? Convert.ToInt32(percent07DaysDouble) : (int?) null;

			var todayBatch = new List<ProductWithDailyCache>();
			foreach (var prodData in sevenDayBatch) {
				todayBatch.Add(new ProductWithDailyCache {
					SerialNumber = prodData.SerialNumber,
					BaseAboutDevice = prodData.BaseAboutDevice,
					InstallationSpecification = prodData.InstallationSpecification,
					DailyCaches = prodData.DailyCaches.Where(d => d.Time >= startOfToday).ToList(),
				});
			}

			var percentTodayDouble = siteAggregator.ProcessSiteRenewablePercent(publicSiteId, todayBatch);
			var percentToday = percentTodayDouble != null ? Convert.ToInt32(percentTodayDouble) : (int?) null;

			var renewable =
				new RenewableGaugeDto(publicSiteId, percentToday, percent07Days, percent30Days, percent90Days);

			return renewable;
		}

		/// <summary>
		/// Returns one (serial, banner) pair per product, in input order. Each banner is built by
		/// an aggregator for that product alone, with a customer name and display name resolved for
		/// that product.
		/// </summary>
		internal async Task<List<(string, BannerInfoDto)>> GetBannerProducts(string loggedInUserId,
			bool loggedUserIsHomeOwner, string siteSystemId, AddressDto addressDto,
			List<BaseAboutDevice> products, List<(string, DashboardBannerSpecification)> deviceBannerDetails,
			CancellationToken cancellationToken) {
			var result = new List<(string, BannerInfoDto)>();

			// siteInfo is read once for the whole loop. For each product, Item3 of the entry whose
			// first item matches the serial becomes the display name.
			var siteInfo = await siteRepository.GetSiteSerialNumbersAsync(siteSystemId, loggedInUserId)
				.ConfigureAwait(false);

			// Each product gets its own aggregator built from a one-device list, so banner rules
			// are chosen per product rather than per site.
			foreach (var product in products) {
				var siteAggregator =
					siteConfigurationAggregatorFactory.GetSiteAggregator(siteSystemId, new List<BaseAboutDevice> {product});

				string customerName;
				// Uses the same owner/non-owner rule as GetSiteBannerInfoAsync. The difference is
				// that a non-owner sees each product's own owner name rather than only the first
				// device's, and a missing owner record still yields a single space.
				if (loggedUserIsHomeOwner) {
					var userDetails = await userRepository.GetUserDataAsync(loggedInUserId, cancellationToken)
						.ConfigureAwait(false);
					customerName = userDetails.FullName;
				}
				else {
					var productInfo = await productDbRepository
						.GetProductWithOwnerAsync(product.SerialNumber, loggedInUserId)
						.ConfigureAwait(false);
					customerName = productInfo?.FirstNameOwner + " " + productInfo?.LastNameOwner;
				}

				// The banner specification is matched to the product by serial, and a one-element
				// list holding it is passed to the aggregator.
				var productBannerinfo = siteAggregator.ProcessBannerInfo(siteSystemId, customerName,
					addressDto, new List<DashboardBannerSpecification>
						{deviceBannerDetails.FirstOrDefault(p => p.Item1 == product.SerialNumber).Item2});
				productBannerinfo.ProductDisplayname =
					siteInfo.FirstOrDefault(p => p.Item1 == product.SerialNumber).Item3;
				result.Add((product.SerialNumber, productBannerinfo));
			}

			return result;
		}

		/// <summary>
		/// Shared live snapshot builder that returns the live DTO together with a debug container.
		/// The container is always created. Device, aggregator and site rows are added only when
		/// populateDebugContainer is set, but the error row is added whenever the overview has no
		/// dashboard data.
		/// </summary>
		internal async Task<(AppDashboardLiveSiteInfoDto, AppDashboardDebugLiveSiteInfoContainerDto)>
			GetAppDashboardLiveDataAsync(string loggedInUserId, string publicSiteId,
				int numberOfConsecutiveDaysBatteriesMismatchedToDisabled, int? globalCurrentGridExportLimit = null,
				bool populateDebugContainer = false, CancellationToken cancellationToken = default) {
			var debugContainer = new AppDashboardDebugLiveSiteInfoContainerDto();

			var siteDevices = await GetSiteDevicesAsync(
					publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

			if (populateDebugContainer) {
				// One Device row per device, taken from its own dashboard data before any site
				// merge. Missing values pass through as null, with two exceptions. PV plus
				// third-party power counts a missing part as 0, so 1200 W PV with no third-party
				// reading gives 1200. The Convert.ToDecimal columns turn null into 0.
				foreach (var d in siteDevices) {
					debugContainer.Data.Add(new AppDashboardDebugLiveSiteInfoDto(
						"Device",
						d.SerialNumber,
						$"SystemStatus @{d.DataForDashboard?.LastStatusDateUtc}",
						// store as negative number, PowerBalancer expects this
						d.DataForDashboard?.ACLoadP?.Value * -1,
						(d.DataForDashboard?.PVP?.Value ?? 0) + (d.DataForDashboard?.ThirdPartyInverterP?.Value ?? 0),
						Convert.ToDecimal(d.DataForDashboard?.BatterySummary?.P),
						d.DataForDashboard?.GridP?.Value,
						d.DataForDashboard?.BackupLoadP?.Value * -1,
						d.HasBatteries ? d.DataForDashboard?.BatterySummary?.Status.ToString() : "No Battery",
						d.DataForDashboard?.BatterySummary?.Batteries?.Count.ToString(),
						null,
						Convert.ToDecimal(d.DataForDashboard?.BatterySummary?.SoC),
						null,
						Convert.ToDecimal(d.DataForDashboard?.BatterySummary?.RemainingCapacity),
						Convert.ToDecimal(d.DataForDashboard?.BatterySummary?.RatedCapacity),
						Convert.ToDecimal(d.DataForDashboard?.BatterySummary?.Capacity),
						Convert.ToDecimal(d.DataForDashboard?.BatterySummary?.V),
						d.DataForDashboard?.DailyEnergyTotals?.SolarQuanotiaPvDayTotalE?.Value,
						d.DataForDashboard?.DailyEnergyTotals?.SolarThirdPartyDayTotalE?.Value,
						d.DataForDashboard?.DailyEnergyTotals?.SolarDayTotalE?.Value,
						d.DataForDashboard?.DailyEnergyTotals?.LoadDayTotalAcE?.Value,
						d.DataForDashboard?.DailyEnergyTotals?.LoadDayTotalBackupE?.Value,
						d.DataForDashboard?.DailyEnergyTotals?.GridDayTotalImportE?.Value,
						d.DataForDashboard?.DailyEnergyTotals?.GridDayTotalExportE?.Value,
						d.DataForDashboard?.InverterP?.Value
					));
				}

				// The Aggregator row records only which aggregator class the factory picked, by
				// type name, and leaves every other column null.
				debugContainer.Data.Add(new AppDashboardDebugLiveSiteInfoDto(
					"Aggregator",
					siteAggregator.GetType().Name,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null
				));
			}

			// With no site-wide status, the debug container still returns its device and
			// aggregator rows, plus this error row, while live info is null.
			if (allAbout.DataForDashboard == null) {
				debugContainer.Data.Add(new AppDashboardDebugLiveSiteInfoDto(
					"Error",
					"Unable to determine overall SystemStatus for the site.",
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null
				));

				// Non-debug callers also receive null live info here, and GetLiveSiteInfoAsync
				// passes that null on.
				return (null, debugContainer);
			}

			// From here on the steps follow GetSiteInfoAsync: flow, battery, gauge, message,
			// widget. The gauge here is the before-midnight variant, and the widget here is gated
			// on the support date.
			var energyFlowExtended = EnergyFlowFactory.BuildForViewModels(
				allAbout.DataForDashboard, allAbout.HasBatteries,
				allAbout.HasSupportForConnectedPV);
			var flow = Helper.GetEnergyFlowFromParts(allAbout.PublicSiteId, energyFlowExtended,
				allAbout.DeviceDetails.Select(d => d.Specification).ToList(),
				allAbout.DataForDashboard?.SiteExportLimitW, globalCurrentGridExportLimit);

			var battery = siteAggregator.ProcessSiteBatteryStatus(allAbout, flow,
				numberOfConsecutiveDaysBatteriesMismatchedToDisabled);

			var renewable = allAbout.IsAcCoupledMode ?
				null :
				await GetRenewableGaugeInternalAsync(publicSiteId, loggedInUserId, siteDevices, cancellationToken)
					.ConfigureAwait(false);

			var statusMessage = await GetSiteStatusMessageAsync(allAbout, flow, cancellationToken)
				.ConfigureAwait(false);

			// Returns null while the site's local today is before its load-contributor support
			// date.
			var yourHomeToday = await GetYourHomeTodayAsync(allAbout, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);

			var isShCoupled = SiteOverviewHelper.AreAnyDevicesShCoupled(siteDevices);

			var liveSiteInfo = new AppDashboardLiveSiteInfoDto(statusMessage, yourHomeToday, flow, battery,
				renewable,
				isShCoupled);

			// Site rows are appended after the live DTO is built so that they can show both the
			// aggregated extended flow and the balanced flow. For example, a balanced battery flow
			// of 500 W while charging is written as -500, and 500 W of grid import as -500.
			if (populateDebugContainer) {
				// The aggregated row reads the extended flow's inputs. The battery and grid
				// columns keep the input's own sign conventions, and the solar-presence column is
				// true when either PV or third-party power is present.
				debugContainer.Data.Add(new AppDashboardDebugLiveSiteInfoDto(
					"Site",
					publicSiteId,
					"SiteEnergyFlow Aggregated",
					energyFlowExtended?.Input?.ACLoadW?.Value * -1,
					(energyFlowExtended?.Input?.PVW?.Value ?? 0) + (energyFlowExtended?.Input?.ThirdPartyW?.Value ?? 0),
					energyFlowExtended?.Input?.BatteryNegativeIsChargingW?.Value,
					energyFlowExtended?.Input?.GridNegativeIsImportW?.Value,
					energyFlowExtended?.Input?.BackupLoadW?.Value * -1,
					energyFlowExtended?.Input?.ConfiguredWithBatteries == true
						? energyFlowExtended.Input.BatteryStatus.ToString()
						: "No Battery",
					energyFlowExtended?.Input?.ConfiguredWithBatteries.ToString(),
					(energyFlowExtended?.Input?.PVW != null || energyFlowExtended?.Input?.ThirdPartyW != null)
						.ToString(),
					energyFlowExtended?.Input?.BatterySoC0to100,
					energyFlowExtended?.Input?.GridStatus.ToString(),
					Convert.ToDecimal(allAbout.DataForDashboard?.BatterySummary?.RemainingCapacity),
					Convert.ToDecimal(allAbout.DataForDashboard?.BatterySummary?.RatedCapacity),
					Convert.ToDecimal(allAbout.DataForDashboard?.BatterySummary?.Capacity),
					Convert.ToDecimal(allAbout.DataForDashboard?.BatterySummary?.V),
					allAbout.DataForDashboard?.DailyEnergyTotals?.SolarQuanotiaPvDayTotalE?.Value,
					allAbout.DataForDashboard?.DailyEnergyTotals?.SolarThirdPartyDayTotalE?.Value,
					allAbout.DataForDashboard?.DailyEnergyTotals?.SolarDayTotalE?.Value,
					allAbout.DataForDashboard?.DailyEnergyTotals?.LoadDayTotalAcE?.Value,
					allAbout.DataForDashboard?.DailyEnergyTotals?.LoadDayTotalBackupE?.Value,
					allAbout.DataForDashboard?.DailyEnergyTotals?.GridDayTotalImportE?.Value,
					allAbout.DataForDashboard?.DailyEnergyTotals?.GridDayTotalExportE?.Value,
					allAbout.DataForDashboard?.InverterP?.Value
				));
				// This balanced row follows the PowerBalancer conventions. Load and backup are
				// negated, battery is negative when charging, and grid is negative when consuming
				// from the grid.
				debugContainer.Data.Add(new AppDashboardDebugLiveSiteInfoDto(
					"Site",
					publicSiteId,
					"SiteEnergyFlow Balanced",
					(flow.House.TotalWatts - flow.House.BackupWatts) * -1,
					flow.Solar.Sources.FirstOrDefault().Watts,
					flow.BatteryWatts * (energyFlowExtended?.Flow?.BatteryStatus == BatteryStatusValue.Charging ? -1 : 1),
					(long) flow.GridWatts * (energyFlowExtended?.Flow?.GridStatus == GridStatusValue.Import ? -1 : 1),
					flow.House.BackupWatts * -1,
					flow.BatteryStatus,
					flow.HasBatteries.ToString(),
					flow.HasSolar.ToString(),
					Convert.ToDecimal(allAbout.DataForDashboard?.BatterySummary?.SoC),
					flow.GridStatus,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null
				));
			}

			// The tuple holds the live snapshot first and the debug container second, and both
			// public callers deconstruct it in that order.
			return (liveSiteInfo, debugContainer);
		}

		/// <summary>
		/// Shared flow step used by the public flow and battery readers, both of which check
		/// DataForDashboard for null before calling it. It gives the same result as the inline flow
		/// steps in GetSiteInfoAsync and the live builder.
		/// </summary>
		internal EnergyFlowDto GetSiteEnergyFlowAsync(AllAboutSiteOverview allAbout,
			int? globalCurrentGridExportLimit) {
			var energyFlowExtended = EnergyFlowFactory.BuildForViewModels(
				allAbout.DataForDashboard, allAbout.HasBatteries,
				allAbout.HasSupportForConnectedPV);
			var flow = Helper.GetEnergyFlowFromParts(allAbout.PublicSiteId, energyFlowExtended,
				allAbout.DeviceDetails.Select(d => d.Specification).ToList(),
				allAbout.DataForDashboard?.SiteExportLimitW, globalCurrentGridExportLimit);

			return flow;
		}

		internal async Task<SiteStatusMessageDto> GetSiteStatusMessageAsync(AllAboutSiteOverview allAbout,
			EnergyFlowDto flow, CancellationToken cancellationToken) {
			// Battery and grid states are compared as enum names, so these strings must match the
			// text EnergyFlowDto carries.
			var batteryDisabledSystem = flow.BatteryStatus == BatteryStatusValue.Disabled.ToString();
			var batteryDisconnectedSystem = flow.BatteryStatus == BatteryStatusValue.Disconnected.ToString();

			// This private overload lists installers for every device regardless of battery state.
			// The public overload below returns entries only when the system battery is disabled
			// or disconnected.
			var batteryDisabledInstallers =
				await GetBatteryDisabledInstallersAsync(allAbout, cancellationToken).ConfigureAwait(false);

			// Offline inverters are judged per device from the overview's device details, not from
			// the merged flow.
			var offlineInverters = SiteOverviewHelper.GetOfflineInverters(allAbout.DeviceDetails);

			// The disconnected flag is recomputed inline from the flow. The low-voltage flag and
			// the major power source also come from the balanced flow.
			var statusMessage = new SiteStatusMessageDto(
				batteryDisabledSystem, batteryDisabledInstallers,
				flow.BatteryStatus == BatteryStatusValue.Disconnected.ToString(),
				offlineInverters,
				flow.GridStatus == GridStatusValue.LowVoltage.ToString(),
				SiteOverviewHelper.GetMajorPowerSourceNow(flow)
			);

			return statusMessage;
		}

		/// <summary>
		/// Example: if the support date is one day after the site's local today, the result is
		/// null; on the support date itself, the widget is produced.
		/// </summary>
		internal async Task<YourHomeTodayWidgetDto> GetYourHomeTodayAsync(AllAboutSiteOverview allAbout,
			string loggedInUserId, CancellationToken cancellationToken) {
			// The widget is produced only when the site has a support date and today's local date
			// is on or after it. Otherwise null is returned.
			var supportsLoadContributors = allAbout.SupportsLoadContributorsSince.HasValue &&
			                               allAbout.TodaysDateInLocalTime >=
			                               allAbout.SupportsLoadContributorsSince.Value;
			if (!supportsLoadContributors) {
				return null;
			}

			return await GetYourHomeTodayWithoutJudgmentAsync(allAbout, loggedInUserId, cancellationToken);
		}

		/// <summary>
		/// Installers are looked up one device at a time with no de-duplication. Two devices that
		/// share an installer therefore produce two entries with the same contact details and
		/// different serial numbers.
		/// </summary>
		private async Task<List<BatteryDisabledInstallersDto>> GetBatteryDisabledInstallersAsync(
			AllAboutSiteOverview allAbout,
			CancellationToken cancellationToken) {
			var batteryDisabledInstallers = new List<BatteryDisabledInstallersDto>();

			foreach (var device in allAbout.DeviceDetails) {
				// Only the maintaining installer of each device's first site record is looked up.
				// Devices without one, or whose company data is missing, are skipped.
				var installerId = device.FirstSiteDeviceDto.MaintainingInstallerId;
				if (installerId == null) {
					continue;
				}

				var installerData = await userRepository.GetCompanyUserDataAsync(installerId, cancellationToken)
					.ConfigureAwait(false);
				if (installerData == null) {
					continue;
				}

				var installerInfoDto = new InstallerInfoDto(installerData.CompanyName, installerData.Phone,
					installerData.Email);
				// Each entry pairs the installer's company name, phone and email with the serial
				// of the device it maintains.
				batteryDisabledInstallers.Add(new BatteryDisabledInstallersDto(installerInfoDto,
					device.SerialNumber));
			}

			return batteryDisabledInstallers;
		}

		/// <summary>
		/// Takes the system battery states from the caller. For each device, it applies the same
		/// installer rules as the unconditional overload above: skip a missing installer id, skip a
		/// missing company record.
		/// </summary>
		internal async Task<List<BatteryDisabledInstallersDto>> GetBatteryDisabledInstallersAsync(
			bool batteryDisabledSystem,
			bool batteryDisconnectedSystem, AllAboutSiteOverview allAbout, CancellationToken cancellationToken) {
			var batteryDisabledInstallers = new List<BatteryDisabledInstallersDto>();

			// When neither condition holds, the list is returned empty without any user lookups.
			if (batteryDisabledSystem || batteryDisconnectedSystem) {
				foreach (var device in allAbout.DeviceDetails) {
					var installerId = device.FirstSiteDeviceDto.MaintainingInstallerId;

					if (installerId != null) {
						InstallerInfoDto installerDTO = null;

						var installerData =
							await userRepository.GetCompanyUserDataAsync(installerId, cancellationToken)
								.ConfigureAwait(false);

						if (installerData != null) {
							installerDTO = new InstallerInfoDto(installerData.CompanyName, installerData.Phone,
								installerData.Email);
							batteryDisabledInstallers.Add(new BatteryDisabledInstallersDto(installerDTO,
								device.SerialNumber));
						}
					}
				}
			}

			return batteryDisabledInstallers;
		}

		internal async Task<(AllAboutSiteOverview, IEnumerable<TotalsDto>)> GetSiteNDayHistoryRawAsync(
			string publicSiteId, string loggedInUserId, int days, CancellationToken cancellationToken = default) {
			// Fetches twice the requested span plus one day; for the 7-day history that is 7 * 2 +
			// 1 = 15 daily totals per device. The aggregator receives the same count, so it gets
			// the same widened window.
			var twiceDaysPlusOne = days * 2 + 1;
			// Devices are loaded once and reused for both the history and the overview, so both
			// reflect the same device list.
			var siteDevices = await GetSiteDevicesAsync(publicSiteId, loggedInUserId, cancellationToken)
				.ConfigureAwait(false);
			var siteAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
			var deviceHistories = new List<(AllAboutDevice allAboutDevice, IEnumerable<TotalsDto> allDailyTotals)>();

			// Each device is queried against its own TodaysDateInLocalTime, so the window is
			// anchored to that device's local day, not to the server clock.
			foreach (var device in siteDevices) {
				var rawDailyTotals = await productDbRepository
					.GetNDayTotalsDtoTrustedAsync(device.SerialNumber, device.TodaysDateInLocalTime, twiceDaysPlusOne,
						cancellationToken)
					.ConfigureAwait(false);
				deviceHistories.Add((device, rawDailyTotals));
			}

			var allAboutSite = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);
			// Runs after ProcessSiteOverview, and both calls receive the same siteDevices list.
			// The overview is returned alongside so callers can shape the totals.
			var siteHistoryTotals =
				siteAggregator.ProcessSiteNDayHistory(publicSiteId, deviceHistories, twiceDaysPlusOne);
			return (allAboutSite, siteHistoryTotals);
		}

		/// <summary>
		/// Turns merged monthly data into eight chart series: generation (only when the site has
		/// solar), usage, bought and sold. Each is split into the last twelve months and older
		/// months and labelled by MonthLabelOrCurrent.
		/// </summary>
		internal AppDashboardMonthlySiteHistoryDto MonthlySiteDataDtoToAppDashboardFormat(AllAboutSiteOverview allAbout,
			IEnumerable<MonthlySiteDataDto> data) {
			// This Select is lazy. Each Where/Select chain below re-enumerates it, so
			// EnergyBalancer runs again for every series that is built.
			var monthlyData = data.Select(x => {
				// Load-contributor adjustment applies only to months on or after the support date.
				// Earlier months are balanced without it.
				var adjustForLoadContributors =
					allAbout.SupportsLoadContributorsSince.HasValue &&
					x.LocalDate >= allAbout.SupportsLoadContributorsSince.Value;
				// The balancing method comes from the first device's first site record and is
				// applied to the whole site's figures. Generation is passed only when the site has
				// solar, and the battery figures only when it has batteries; otherwise null goes
				// in.
				var energies = EnergyBalancer.GetEnergies(
					new EnergyBalancingInputs(x.UsageWh, x.SoldWh, x.BoughtWh,
						allAbout.HasSolar ? x.GenerationWh : null,
						allAbout.HasBatteries ? x.BatteryChargedWh : null,
						allAbout.HasBatteries ? x.BatteryDischargedWh : null,
						allAbout.MaximumPossiblePVOutput, allAbout.DeviceDetails.FirstOrDefault().FirstSiteDeviceDto.EnergyBalancingMethod,
						AcceptableImbalanceWh,
						adjustForLoadContributors));
				// Only the six balanced energy totals are replaced. Averages, minimums, maximums,
				// adjusted counts and day counts are copied from the input unchanged.
				var monthlySiteDataDto = new MonthlySiteDataDto(x.LocalDate, energies.GenerationWh, energies.SoldWh,
					energies.BoughtWh, energies.UsageWh,
					energies.BatteryChargedWh, energies.BatteryDischargedWh,
					x.AverageDailyGenerationWh, x.AverageDailySoldWh, x.AverageDailyBoughtWh,
					x.AverageDailyUsageWh, x.MaxDailyGenerationWh, x.MaxDailySoldWh, x.MaxDailyBoughtWh,
					x.MaxDailyUsageWh, x.MinDailyGenerationWh, x.MinDailySoldWh, x.MinDailyBoughtWh,
					x.MinDailyUsageWh, x.GenerationAdjustedCount, x.SoldAdjustedCount, x.BoughtAdjustedCount,
					x.UsageAdjustedCount, x.BatteryChargedAdjustedCount, x.BatteryDischargedAdjustedCount,
					x.DaysInMonth, x.DaysWithData, x.FirstDayWithData, x.LastDayWithData
				);
				return monthlySiteDataDto;
			});
			// The one-year boundary is inclusive here on both sides. A month entry dated exactly a
			// year ago matches both the twelve-month filter (>=) and the older filter (<=), so it
			// lands in both series. The web variant uses > to keep them apart.
			var lastTwelveMonthsSince = allAbout.TodaysDateInLocalTime.Minus(Period.FromYears(1));
			// Worked example: if today is the 15th, the boundary is the 15th one year earlier. A
			// month entry dated the 1st of that month falls before it and goes only to the older
			// series, in both this and the web variant; the two differ only for an entry dated
			// exactly on the boundary.
			var twelveMonths = monthlyData
				.Where(x => x.LocalDate >= lastTwelveMonthsSince).Select(x =>
					(MonthLabelOrCurrent(x.LocalDate), x));
			// The older series holds every month at or before the boundary that the input
			// contains. Its span is set by the query window, not by this filter.
			var lastFiveYears = monthlyData.Where(x => x.LocalDate <= lastTwelveMonthsSince).Select(x =>
				(MonthLabelOrCurrent(x.LocalDate), x));

			// A site without solar gets null for both generation series, while the six usage,
			// bought and sold series are always built, even when they are empty.
			var monthlyChart = new AppDashboardMonthlySiteHistoryDto(
				allAbout.HasSolar
					? new MonthlyDataDto(twelveMonths.Select(ExtractGeneration).ToList())
					: null,
				allAbout.HasSolar
					? new MonthlyDataDto(lastFiveYears.Select(ExtractGeneration).ToList())
					: null,
				new MonthlyDataDto(twelveMonths.Select(ExtractUsage).ToList()),
				new MonthlyDataDto(lastFiveYears.Select(ExtractUsage).ToList()),
				new MonthlyDataDto(twelveMonths.Select(ExtractBought).ToList()),
				new MonthlyDataDto(lastFiveYears.Select(ExtractBought).ToList()),
				new MonthlyDataDto(twelveMonths.Select(ExtractSold).ToList()),
				new MonthlyDataDto(lastFiveYears.Select(ExtractSold).ToList())
			);
			return monthlyChart;

			// The current month, and the same month one year earlier, are both labelled "Current".
			// Every other month gets a three-letter invariant-culture name such as "Jan".
			string MonthLabelOrCurrent(LocalDate date) {
				var yearAgo = allAbout.TodaysDateInLocalTime.Minus(Period.FromYears(1));
				var (year, month, _) = date;
				// && binds tighter than ||, so this reads as (this month of this year) or (this
				// month of last year).
				return year == allAbout.TodaysDateInLocalTime.Year && month == allAbout.TodaysDateInLocalTime.Month ||
				       year == yearAgo.Year && month == yearAgo.Month
					? "Current"
					: date.ToString("MMM", CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Web variant of the chart reshaping. Balancing is identical to the app variant, but
		/// labels always come from MonthLabel and the one-year boundary is exclusive on the recent
		/// side.
		/// </summary>
		internal AppDashboardMonthlySiteHistoryDto MonthlySiteDataDtoToAppDashboardFormatByWeb(AllAboutSiteOverview allAbout,
			IEnumerable<MonthlySiteDataDto> data) {
			var monthlyData = data.Select(x => {
				var adjustForLoadContributors =
					allAbout.SupportsLoadContributorsSince.HasValue &&
					x.LocalDate >= allAbout.SupportsLoadContributorsSince.Value;
				// The per-month balancing inputs match the app variant exactly, including the
				// first device's balancing method and the support-date check.
				var energies = EnergyBalancer.GetEnergies(
					new EnergyBalancingInputs(x.UsageWh, x.SoldWh, x.BoughtWh,
						allAbout.HasSolar ? x.GenerationWh : null,
						allAbout.HasBatteries ? x.BatteryChargedWh : null,
						allAbout.HasBatteries ? x.BatteryDischargedWh : null,
						allAbout.MaximumPossiblePVOutput, allAbout.DeviceDetails.FirstOrDefault().FirstSiteDeviceDto.EnergyBalancingMethod,
						AcceptableImbalanceWh,
						adjustForLoadContributors));
				var monthlySiteDataDto = new MonthlySiteDataDto(x.LocalDate, energies.GenerationWh, energies.SoldWh,
					energies.BoughtWh, energies.UsageWh,
					energies.BatteryChargedWh, energies.BatteryDischargedWh,
					x.AverageDailyGenerationWh, x.AverageDailySoldWh, x.AverageDailyBoughtWh,
					x.AverageDailyUsageWh, x.MaxDailyGenerationWh, x.MaxDailySoldWh, x.MaxDailyBoughtWh,
					x.MaxDailyUsageWh, x.MinDailyGenerationWh, x.MinDailySoldWh, x.MinDailyBoughtWh,
					x.MinDailyUsageWh, x.GenerationAdjustedCount, x.SoldAdjustedCount, x.BoughtAdjustedCount,
					x.UsageAdjustedCount, x.BatteryChargedAdjustedCount, x.BatteryDischargedAdjustedCount,
					x.DaysInMonth, x.DaysWithData, x.FirstDayWithData, x.LastDayWithData
				);
				return monthlySiteDataDto;
			});
			// Months after the one-year boundary go to the twelve-month series, and the boundary
			// month itself goes to the older series. No month appears in both.
			var lastTwelveMonthsSince = allAbout.TodaysDateInLocalTime.Minus(Period.FromYears(1));
			var twelveMonths = monthlyData
				.Where(x => x.LocalDate > lastTwelveMonthsSince).Select(x =>
					(MonthLabel(x.LocalDate), x));
			var lastFiveYears = monthlyData.Where(x => x.LocalDate <= lastTwelveMonthsSince).Select(x =>
				(MonthLabel(x.LocalDate), x));

			var monthlyChart = new AppDashboardMonthlySiteHistoryDto(
				allAbout.HasSolar
					? new MonthlyDataDto(twelveMonths.Select(ExtractGeneration).ToList())
					: null,
				allAbout.HasSolar
					? new MonthlyDataDto(lastFiveYears.Select(ExtractGeneration).ToList())
					: null,
				new MonthlyDataDto(twelveMonths.Select(ExtractUsage).ToList()),
				new MonthlyDataDto(lastFiveYears.Select(ExtractUsage).ToList()),
				new MonthlyDataDto(twelveMonths.Select(ExtractBought).ToList()),
				new MonthlyDataDto(lastFiveYears.Select(ExtractBought).ToList()),
				new MonthlyDataDto(twelveMonths.Select(ExtractSold).ToList()),
				new MonthlyDataDto(lastFiveYears.Select(ExtractSold).ToList())
			);
			return monthlyChart;
		}

		/// <summary>
		/// Builds the report rows from merged monthly data. Each row holds usage and the battery,
		/// grid and solar contributions to loads, each paired with a flag for unadjusted data, plus
		/// the day counts.
		/// </summary>
		internal AppDashboardMonthlyReportContainerDto MonthlySiteDataDtoToAppDashboardReportFormat(
			AllAboutSiteOverview allAbout, IEnumerable<MonthlySiteDataDto> data) {
			// Months are ordered newest first. Unlike the charts, every month is balanced with
			// load-contributor adjustment switched on.
			var monthlyData = data.OrderByDescending(d => d.LocalDate).Select(x => {
				// The maximum possible PV output is multiplied by DaysWithData, so a value of 30
				// 000 with 20 days of data is passed as 600 000. The chart variants pass it
				// unscaled.
				var energies = EnergyBalancer.GetEnergies(
					new EnergyBalancingInputs(x.UsageWh, x.SoldWh, x.BoughtWh,
						allAbout.HasSolar ? x.GenerationWh : null,
						allAbout.HasBatteries ? x.BatteryChargedWh : null,
						allAbout.HasBatteries ? x.BatteryDischargedWh : null,
						allAbout.MaximumPossiblePVOutput * x.DaysWithData, allAbout.DeviceDetails.FirstOrDefault().FirstSiteDeviceDto.EnergyBalancingMethod,
						AcceptableImbalanceWh,
						true));
				// Each EnergyDto flag is true only when no relevant day was adjusted. The solar
				// flag needs the generation, sold and battery-charged counts all to be zero, so
				// counts of 0, 2 and 0 sum to 2 and give false. Battery and solar entries are null
				// when the site lacks them.
				return new AppDashboardMonthlyReportDto(
					x.LocalDate,
					new EnergyDto(energies.UsageWh, x.UsageAdjustedCount == 0),
					allAbout.HasBatteries
						? new EnergyDto(energies.BatteryContributionToLoadsWh, x.BatteryChargedAdjustedCount == 0)
						: null,
					new EnergyDto(energies.GridContributionToLoadsWh, x.BoughtAdjustedCount == 0),
					allAbout.HasSolar
						? new EnergyDto(energies.SolarContributionToLoadsWh,
							x.GenerationAdjustedCount + x.SoldAdjustedCount + x.BatteryChargedAdjustedCount == 0)
						: null,
					x.DaysWithData, x.FirstDayWithData, x.LastDayWithData
				);
			});
			// The months are passed on as a deferred sequence, so balancing runs when the
			// container's sequence is enumerated.
			return new AppDashboardMonthlyReportContainerDto(monthlyData);
		}

		/// <summary>
		/// Maps one labelled month to a chart point: the value, a flag that is true when no day was
		/// adjusted, the daily average, the minimum and maximum cast to WattHour, and the day
		/// counts.
		/// </summary>
		private static MonthlyEnergyLabelDto ExtractSold((string, MonthlySiteDataDto) x) {
			return new MonthlyEnergyLabelDto(x.Item1, x.Item2.SoldWh, x.Item2.SoldAdjustedCount == 0,
				x.Item2.AverageDailySoldWh, (WattHour) x.Item2.MinDailySoldWh, (WattHour) x.Item2.MaxDailySoldWh,
				x.Item2.DaysWithData, x.Item2.DaysInMonth);
		}

		/// <summary>
		/// Same shape as ExtractSold, using the bought figures and the bought adjusted count.
		/// </summary>
		private static MonthlyEnergyLabelDto ExtractBought((string, MonthlySiteDataDto) x) {
			return new MonthlyEnergyLabelDto(x.Item1, x.Item2.BoughtWh, x.Item2.BoughtAdjustedCount == 0,
				x.Item2.AverageDailyBoughtWh, (WattHour) x.Item2.MinDailyBoughtWh, (WattHour) x.Item2.MaxDailyBoughtWh,
				x.Item2.DaysWithData, x.Item2.DaysInMonth);
		}

		/// <summary>
		/// Same shape as ExtractSold, using the usage figures and the usage adjusted count.
		/// </summary>
		private static MonthlyEnergyLabelDto ExtractUsage((string, MonthlySiteDataDto) x) {
			return new MonthlyEnergyLabelDto(x.Item1, x.Item2.UsageWh, x.Item2.UsageAdjustedCount == 0,
				x.Item2.AverageDailyUsageWh, (WattHour) x.Item2.MinDailyUsageWh, (WattHour) x.Item2.MaxDailyUsageWh,
				x.Item2.DaysWithData, x.Item2.DaysInMonth);
		}

		private static MonthlyEnergyLabelDto ExtractGeneration((string, MonthlySiteDataDto) x) {
			// Missing generation is charted as 0 Wh, but the min and max casts still take the raw
			// values.
			return new MonthlyEnergyLabelDto(x.Item1, x.Item2.GenerationWh ?? 0,
				x.Item2.GenerationAdjustedCount == 0,
				x.Item2.AverageDailyGenerationWh, (WattHour) x.Item2.MinDailyGenerationWh,
				(WattHour) x.Item2.MaxDailyGenerationWh,
				x.Item2.DaysWithData, x.Item2.DaysInMonth);
		}

		/// <summary>
		/// The invariant culture keeps the label an English three-letter month abbreviation, such
		/// as "Mar", whatever the server culture is.
		/// </summary>
		internal static string MonthLabel(LocalDate date) {
			return date.ToString("MMM", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Multiplier for turning a 0–1 ratio into a percentage, for example 0.42 * 100 = 42.
		/// </summary>
		public const decimal ToPercent = 100m;
	}
}
