using System;
using System.Collections.Generic;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Meter data at the site level.
    /// </summary>
    public class CsipSiteMeterData : CsipMeterData
    {
        /// <summary>
        /// Creates a new instance of CsipSiteMeterData
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="systemId"></param>
        /// <param name="startEpoch"></param>
        /// <param name="endEpoch"></param>
        /// <param name="meterPhaseData"></param>
        /// <param name="isDeenergised"></param>
        /// <param name="inverterModeValue"></param>
        /// <param name="inverterEsWorkMode"></param>
        /// <param name="gridStatus"></param>
        /// <param name="pvStatus"></param>
        /// <param name="batteryStatus"></param>
        /// <param name="remainingBatteryCapacity"></param>
        /// <param name="usableBatteryCapacity"></param>
        public CsipSiteMeterData(
            Guid siteId,
            string systemId, 
            long startEpoch, 
            long endEpoch,
            List<CsipMeterPhaseData> meterPhaseData,
            bool isDeenergised, 
            InverterModeValue inverterModeValue, 
            ESWorkModeValue inverterEsWorkMode, 
            GridStatusValue gridStatus,
            PVStatusValue pvStatus, 
            BatteryStatusValue batteryStatus, 
            WattHour remainingBatteryCapacity,
            WattHour usableBatteryCapacity) : base(startEpoch, endEpoch, meterPhaseData, isDeenergised,
            inverterModeValue, inverterEsWorkMode, gridStatus, pvStatus, batteryStatus, remainingBatteryCapacity,
            usableBatteryCapacity)
        {
            // No checks: an empty site id or null system id is stored as given.
            SiteId = siteId;
            SystemId = systemId;
        }

        /// <summary>
        /// Unique identifier of the site.
        /// </summary>
        public Guid SiteId { get; set; }

        /// <summary>
        /// Nominated system identifier.
        /// </summary>
        public string SystemId { get; set; }
    }
}
