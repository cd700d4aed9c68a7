/*
 * Collects battery telemetry in one serialisable shape that three constructors fill in different
 * ways. The first fills a Pylon layout with status, per-unit and aggregate lists. The second fills
 * a comms-unit layout keyed by string with a hardware model, and the third adds interlock sets,
 * overall interlock flags and a mismatch period to that layout. Properties a constructor does not
 * assign stay null, so readers must check which group is present.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.Batteries;
using Quanotia.Contracts.Batteries.PylonLV;
using Quanotia.HardwareConfigurations;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    public class BatteryTelemetry
    {
        /// <summary>
        /// Used by deserialisation: every property starts null and is filled from JSON through the
        /// private setters.
        /// </summary>
        public BatteryTelemetry()
        {
        }

        /// <summary>
        /// Pylon layout: BatteryType, CommsUnits and all interlock properties remain null.
        /// </summary>
        public BatteryTelemetry(
            DateTime? lastConnectedTimeUtc,
            PylonStatusDto pylonStatus,
            List<PylonBatteryUnitTelemetry> units,
            List<PylonBatteryAggregateTelemetry> aggregates)
        {
            LastConnectedTimeUtc = lastConnectedTimeUtc;
            PylonStatus = pylonStatus;
            Units = units;
            Aggregates = aggregates;
        }
        
        /// <summary>
        /// Comms-unit layout without interlock data: Units, Aggregates, PylonStatus and every
        /// interlock property stay null.
        /// </summary>
        public BatteryTelemetry(
            DateTime? lastConnectedTimeUtc,
            HardwareModel batteryType,
            Dictionary<string, BatteryCommsUnitTelemetry> commsUnits)
        {
            LastConnectedTimeUtc = lastConnectedTimeUtc;
            BatteryType = batteryType;
            CommsUnits = commsUnits;
        }
        
        /// <summary>
        /// Extends the comms-unit layout with interlock state. The nullable booleans let an unknown
        /// overall state be kept apart from false.
        /// </summary>
        public BatteryTelemetry(
            DateTime? lastConnectedTimeUtc,
            HardwareModel batteryType,
            Dictionary<string, BatteryCommsUnitTelemetry> commsUnits,
            HashSet<string> activeInterlocks,
            HashSet<string> enabledInterlocks,
            bool? overallInterlockActive,
            bool? overallInterlockEnabled,
            TimeSpan? mismatchPeriod)
        {
            LastConnectedTimeUtc = lastConnectedTimeUtc;
            BatteryType = batteryType;
            CommsUnits = commsUnits;
            ActiveInterlocks = activeInterlocks;
            EnabledInterlocks = enabledInterlocks;
            OverallInterlockActive = overallInterlockActive;
            OverallInterlockEnabled = overallInterlockEnabled;
            MismatchPeriod = mismatchPeriod;
        }

        [JsonProperty]
        public DateTime? LastConnectedTimeUtc { get; private set; }

        /// <summary>
        /// Nullable, so the Pylon constructor, which takes no model, leaves it unset rather than at
        /// the enum's default member.
        /// </summary>
        [JsonProperty]
        public HardwareModel? BatteryType { get; private set; }

        [JsonProperty]
        public Dictionary<string, BatteryCommsUnitTelemetry> CommsUnits { get; private set; }

        [JsonProperty]
        public List<PylonBatteryUnitTelemetry> Units { get; private set; }

        [JsonProperty]
        [Obsolete("This is legacy, even before the move to data bands")]
        public PylonStatusDto PylonStatus { get; private set; }

        [JsonProperty]
        public List<PylonBatteryAggregateTelemetry> Aggregates { get; private set; }

        [JsonProperty]
        public HashSet<string> ActiveInterlocks { get; private set; }

        [JsonProperty]
        public HashSet<string> EnabledInterlocks { get; private set; }

        [JsonProperty]
        public bool? OverallInterlockActive { get; private set; }

        [JsonProperty]
        public bool? OverallInterlockEnabled { get; private set; }

        [JsonProperty]
        public TimeSpan? MismatchPeriod { get; private set; }
    }
}
