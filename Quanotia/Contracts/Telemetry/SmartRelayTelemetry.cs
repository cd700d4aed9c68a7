/*
 * Reports smart relay state: overall run time, load activity and automatic load control state;
 * OptOut serialization writes all three, each nullable.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;
using System;

namespace Quanotia.Contracts.Telemetry
{
    [JsonObject(MemberSerialization.OptOut)]
    public class SmartRelayTelemetry
    {
        public SmartRelayTelemetry()
        {
            
        }
        public TimeSpan? OverallRunTime { get; set; }
        public LoadActive? LoadActive { get; set; }
        public AutoLoadControlState? AutoLoadControlState { get; set; }

    }
}
