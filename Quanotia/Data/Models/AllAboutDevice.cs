/*
 * Bundles what is known about one device for dashboard use. The serial number, the dashboard data
 * and the phase placement go to BaseAboutDevice. It also holds the site device record,
 * installation specification, inverter configuration, today's local date, solar and battery flags,
 * PV and battery energy figures and an optional battery backup record. The constructor sets every
 * value once, and get-only properties expose them.
 */
using NodaTime;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Product;
using Quanotia.Dashboard;
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    public class AllAboutDevice : BaseAboutDevice
    {
        /// <summary>
        /// The base call reads Phase and PhaseRole from firstSiteDeviceDto before the body runs, so
        /// a null firstSiteDeviceDto throws NullReferenceException instead of reaching these
        /// assignments.
        /// </summary>
        public AllAboutDevice(
            string serialNumber,
            DataForDashboard dataForDashboard,
            SiteDeviceDto firstSiteDeviceDto,
            InstallationSpecification specification,
            GenericInverterConfiguration conf,
            LocalDate todaysDateInLocalTime,
            bool hasSolar,
            bool hasBatteries,
            WattHour maximumPossiblePVOutput,
            LocalDate? supportsLoadContributorsSince,
            bool batteryMismatchProtectionEnabled,
            WattHour availableBatteryEnergyOverMinOffgridSoCWh,
            BatteryBackUpDto batteryBackUp = null)
            : base(serialNumber, dataForDashboard, firstSiteDeviceDto.Phase, firstSiteDeviceDto.PhaseRole)
        {
            FirstSiteDeviceDto = firstSiteDeviceDto;
            Specification = specification;
            Conf = conf;
            TodaysDateInLocalTime = todaysDateInLocalTime;
            HasSolar = hasSolar;
            HasBatteries = hasBatteries;
            MaximumPossiblePVOutput = maximumPossiblePVOutput;
            SupportsLoadContributorsSince = supportsLoadContributorsSince;
            IsBatteryMismatchProtectionEnabled = batteryMismatchProtectionEnabled;
            AvailableBatteryEnergyOverMinOffgridSoCWh = availableBatteryEnergyOverMinOffgridSoCWh;
            BatteryBackUp = batteryBackUp;
        }

        public SiteDeviceDto FirstSiteDeviceDto { get; }
        public InstallationSpecification Specification { get; }
        public GenericInverterConfiguration Conf { get; }
        public LocalDate TodaysDateInLocalTime { get; }
        public bool HasSolar { get; }
        public bool HasBatteries { get; }
        public WattHour MaximumPossiblePVOutput { get; }
        public LocalDate? SupportsLoadContributorsSince { get; }
        public bool IsBatteryMismatchProtectionEnabled { get; }
        public WattHour AvailableBatteryEnergyOverMinOffgridSoCWh { get; }
        /// <summary>
        /// This is null when the constructor was called without batteryBackUp, so readers must
        /// check it before use.
        /// </summary>
        public BatteryBackUpDto BatteryBackUp { get; }
    }
}
