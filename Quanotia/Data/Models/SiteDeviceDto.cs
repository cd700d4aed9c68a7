/*
 * Immutable description of a device at a site, built through either of two constructors. The
 * string overload parses phase and phase role with EnumUtilities.ParseEnumOrThrow and chains to
 * the typed constructor, which stores every value and uses FixedGrid when no balancing method is
 * given. The load-contributors value is kept private as a DateTime and is read only as a NodaTime
 * LocalDate through GetSupportsLoadContributors.
 */
using NodaTime;
using Quanotia.Dashboard;
using Quanotia.Dashboard.Cumulative;
using Quanotia.Utils;
using System;

namespace Quanotia.Data.Models
{
    public class SiteDeviceDto
    {
        /// <summary>
        /// Only its year, month and day are ever read, by GetSupportsLoadContributors; the time of
        /// day and DateTime.Kind are dropped.
        /// </summary>
        private readonly DateTime? supportsLoadContributors;

        public SiteDeviceDto(string serialNumber, string latestSystemStatus, DateTime lastSystemStatusReceivedUtc,
            bool isInWarranty, string bclTimeZoneId, string maintainingInstallerId, DateTime? supportsLoadContributors,
            bool hasReports, BalancingMethods? energyBalancingMethod, Phase phase, PhaseRole phaseRole, DateTime installationDateUtc)
        {
            SerialNumber = serialNumber;
            LatestSystemStatus = latestSystemStatus;
            LastSystemStatusReceivedUtc = lastSystemStatusReceivedUtc;
            IsInWarranty = isInWarranty;
            BclTimeZoneId = bclTimeZoneId;
            MaintainingInstallerId = maintainingInstallerId;
            this.supportsLoadContributors = supportsLoadContributors;
            HasReports = hasReports;
            // A null balancing method becomes FixedGrid, so EnergyBalancingMethod always holds a
            // value.
            EnergyBalancingMethod = energyBalancingMethod ?? BalancingMethods.FixedGrid;
            Phase = phase;
            PhaseRole = phaseRole;
            InstallationDateUtc = installationDateUtc;
        }

        /// <summary>
        /// Overload for phase values held as strings. Both are parsed in the argument list, before
        /// the chained constructor stores anything.
        /// </summary>
        public SiteDeviceDto(
            string serialNumber,
            string latestSystemStatus,
            DateTime lastSystemStatusReceivedUtc,
            bool isInWarranty,
            string bclTimeZoneId,
            string maintainingInstallerId,
            DateTime? supportsLoadContributors,
            bool hasReports,
            BalancingMethods? energyBalancingMethod,
            string phase,
            string phaseRole,
            DateTime installationDateUtc) : this(
                serialNumber,
                latestSystemStatus,
                lastSystemStatusReceivedUtc,
                isInWarranty,
                bclTimeZoneId,
                maintainingInstallerId,
                supportsLoadContributors,
                hasReports,
                energyBalancingMethod,
                EnumUtilities.ParseEnumOrThrow<Phase>(phase),
                EnumUtilities.ParseEnumOrThrow<PhaseRole>(phaseRole),
                installationDateUtc)
        {

        }

        public string SerialNumber { get; }

        public string LatestSystemStatus { get; }

        public DateTime LastSystemStatusReceivedUtc { get; }

        public bool IsInWarranty { get; }

        public string BclTimeZoneId { get; }

        public string MaintainingInstallerId { get; }

        public bool HasReports { get; }

        public BalancingMethods EnergyBalancingMethod { get; }

        public Phase Phase { get; }

        public PhaseRole PhaseRole { get; }

        public DateTime InstallationDateUtc { get; }

        /// <summary>
        /// Builds the LocalDate from the stored Year, Month and Day with no time zone conversion,
        /// so a late-evening value maps to that same calendar day; a null value yields null.
        /// </summary>
        public LocalDate? GetSupportsLoadContributors()
        {
            return supportsLoadContributors != null
                ? new LocalDate(supportsLoadContributors.Value.Year, supportsLoadContributors.Value.Month, supportsLoadContributors.Value.Day)
                : (LocalDate?) null;
        }
    }
}
