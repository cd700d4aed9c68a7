using Quanotia.Contracts.Api.Dashboard;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// Everything the app dashboard shows live for one site. Any part may be null: the renewable
    /// gauge is left out for AC-coupled sites and the home widget before load contributors are
    /// supported.
    /// </summary>
    public class AppDashboardLiveSiteInfoDto
    {
        public AppDashboardLiveSiteInfoDto(
            SiteStatusMessageDto statusMessage,
            YourHomeTodayWidgetDto yourHomeToday,
            EnergyFlowDto energyFlow,
            BatteryStatusDto batteryStatus,
            RenewableGaugeDto renewableGauge,
            bool isShCoupled)
        {
            StatusMessage = statusMessage;
            YourHomeToday = yourHomeToday;
            EnergyFlow = energyFlow;
            BatteryStatus = batteryStatus;
            RenewableGauge = renewableGauge;
            IsShCoupled = isShCoupled;
        }

        public SiteStatusMessageDto StatusMessage { get; }

        public YourHomeTodayWidgetDto YourHomeToday { get; }

        public EnergyFlowDto EnergyFlow { get; }

        public BatteryStatusDto BatteryStatus { get; }

        public RenewableGaugeDto RenewableGauge { get; }

        public bool IsShCoupled { get; }
    }
}
