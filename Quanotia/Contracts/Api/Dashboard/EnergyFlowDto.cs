/*
 * Snapshot of a site's current energy flow for the dashboard: online state, last status times,
 * solar sources, battery, grid and house figures, plus several display flags. The full constructor
 * rejects a null id, solar or house; the empty constructor leaves every property at its default.
 */
using System;
using System.Linq;

namespace Quanotia.Contracts.Api.Dashboard
{
    public class EnergyFlowDto
    {
        /// <summary>
        /// Properties are get-only, so this leaves Id and every object reference null and all
        /// numbers zero; HasSolar then reads false.
        /// </summary>
        public EnergyFlowDto()
        {
        }

        public EnergyFlowDto(
            string id,
            bool isOnline,
            bool hasBatteries,
            NodaTime.Instant dateLastStatusReceivedUtc,
            string dateLastStatusSentLocalTimeString,
            SolarSourcesSummaryDto solar,
            int batteryWattsNegativeIsCharging,
            uint gridWattsAbsolute,
            string gridStatus,
            string batteryStatus,
            HouseSummaryDto house,
            bool applyFlowSafeDataFeature,
            bool isGridTieInverter,
            bool displayExportWarning,
            bool dRM0Enable)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            IsOnline = isOnline;
            HasBatteries = hasBatteries;
            DateLastStatusReceivedUtc = dateLastStatusReceivedUtc;
            DateLastStatusSentLocalTimeString = dateLastStatusSentLocalTimeString;
            Solar = solar ?? throw new ArgumentNullException(nameof(solar));
            BatteryWattsNegativeIsCharging = batteryWattsNegativeIsCharging;
            GridWatts = gridWattsAbsolute;
            GridStatus = gridStatus;
            BatteryStatus = batteryStatus;
            House = house ?? throw new ArgumentNullException(nameof(house));
            ApplyFlowSafeDataFeature = applyFlowSafeDataFeature;
            IsGridTieInverter = isGridTieInverter;
            DisplayExportWarning = displayExportWarning;
            DRM0Enable = dRM0Enable;
        }

        public string Id { get; }
        public bool IsOnline { get; }
        public bool HasBatteries { get; }
        public NodaTime.Instant DateLastStatusReceivedUtc { get; }
        public string DateLastStatusSentLocalTimeString { get; }
        public SolarSourcesSummaryDto Solar { get; }
        /// <summary>
        /// True only when Solar and its Sources are non-null and Sources has at least one element;
        /// the null-conditional chain turns either null into false.
        /// </summary>
        public bool HasSolar => Solar?.Sources?.Any() == true;
        public string BatteryStatus { get; }
        /// <summary>
        /// Returns the magnitude of the signed value passed in, so -1500 and 1500 both give 1500;
        /// int.MinValue would make Math.Abs throw OverflowException.
        /// </summary>
        public int BatteryWatts => Math.Abs(BatteryWattsNegativeIsCharging);
        public uint GridWatts { get; }
        public string GridStatus { get; }
        public HouseSummaryDto House { get; }
        public bool ApplyFlowSafeDataFeature { get; }

        public bool IsGridTieInverter { get; }

        public bool DisplayExportWarning { get; }

        /// <summary>
        /// Keeps the sign that BatteryWatts drops; being private, it cannot be read from outside
        /// the class.
        /// </summary>
        private int BatteryWattsNegativeIsCharging { get; }
        public bool DRM0Enable { get; }
    }
}
