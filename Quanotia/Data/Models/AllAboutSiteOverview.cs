/*
 * Holds a site-level snapshot for the dashboard. It carries the public site id, the site's
 * DataForDashboard, a list of per-device AllAboutDevice entries, today's local date, and site-wide
 * flags for solar, batteries, connected PV, battery mismatch protection, third-party inverter
 * metering and AC-coupled mode. The constructor assigns every value once, and properties expose
 * them read-only. Several values, such as HasSolar and MaximumPossiblePVOutput, also exist on each
 * AllAboutDevice, and nothing here checks that the two agree.
 */
using NodaTime;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Product;
using Quanotia.Dashboard;
using Quanotia.Units;
using System.Collections.Generic;

namespace Quanotia.Data.Models
{
    public class AllAboutSiteOverview
    {
        /// <summary>
        /// No argument is checked, so PublicSiteId, DataForDashboard and DeviceDetails hold
        /// whatever is passed, including null.
        /// </summary>
        public AllAboutSiteOverview(
            string publicSiteId,
            DataForDashboard dataForDashboard,
            List<AllAboutDevice> deviceDetails,
            LocalDate todaysDateInLocalTime,
            bool hasSupportForConnectedPV,
            WattHour maximumPossiblePVOutput,
            bool hasSolar,
            bool hasBatteries,
            bool batteryMismatchProtectionEnabled,
            LocalDate? supportsLoadContributorsSince,
            bool measuringThirdPartyInverter,
            bool isAcCoupledMode)
        {
            PublicSiteId = publicSiteId;
            DeviceDetails = deviceDetails;
            DataForDashboard = dataForDashboard;
            TodaysDateInLocalTime = todaysDateInLocalTime;
            HasSolar = hasSolar;
            HasBatteries = hasBatteries;
            MaximumPossiblePVOutput = maximumPossiblePVOutput;
            SupportsLoadContributorsSince = supportsLoadContributorsSince;
            IsBatteryMismatchProtectionEnabled = batteryMismatchProtectionEnabled;
            HasSupportForConnectedPV = hasSupportForConnectedPV;
            MeasuringThirdPartyInverter = measuringThirdPartyInverter;
            IsAcCoupledMode = isAcCoupledMode;
        }

        public string PublicSiteId { get; }
        public DataForDashboard DataForDashboard { get; }
        /// <summary>
        /// The property has no setter, but it returns the same List reference the caller supplied,
        /// so items can still be added or removed through it.
        /// </summary>
        public List<AllAboutDevice> DeviceDetails { get; }
        public LocalDate TodaysDateInLocalTime { get; }
        public bool HasSupportForConnectedPV { get; }
        public WattHour MaximumPossiblePVOutput { get; }
        public bool HasSolar { get; }
        public bool HasBatteries { get; }
        public bool IsBatteryMismatchProtectionEnabled { get; }
        public LocalDate? SupportsLoadContributorsSince { get; }
        public bool MeasuringThirdPartyInverter { get; }
        public bool IsAcCoupledMode { get; }
    }
}
