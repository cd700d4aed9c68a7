using System.Collections.Generic;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// The site-wide messages of the app dashboard: battery disabled or disconnected (with the
    /// installers to contact), offline inverters, low grid voltage, and the main power source now.
    /// </summary>
    public class SiteStatusMessageDto
    {
        public SiteStatusMessageDto(
            bool isBatteryDisabled,
            List<BatteryDisabledInstallersDto> batteryDisabledInstallers,
            bool isBatteryDisconnected,
            List<InverterGenerationPairDto> offlineInverters,
            bool isGridLowVoltage,
            SitePowerSourceEnum majorPowerSource)
        {
            IsBatteryDisabled = isBatteryDisabled;
            BatteryDisabledInstallers = batteryDisabledInstallers;
            IsBatteryDisconnected = isBatteryDisconnected;
            OfflineInverters = offlineInverters;
            IsGridLowVoltage = isGridLowVoltage;
            MajorPowerSource = majorPowerSource;
        }

        public bool IsBatteryDisabled { get; }
        public List<BatteryDisabledInstallersDto> BatteryDisabledInstallers { get; }
        public bool IsBatteryDisconnected { get; }
        public List<InverterGenerationPairDto> OfflineInverters { get; }
        public bool IsGridLowVoltage { get; }
        public SitePowerSourceEnum MajorPowerSource { get; }
    }
}
