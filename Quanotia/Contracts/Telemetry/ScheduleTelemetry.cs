/*
 * Holds active schedule ids as a dictionary, which is left null by the parameterless constructor.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class ScheduleTelemetry
    {
        public ScheduleTelemetry()
        {

        }

        /// <summary>
        /// Maps each id to itself; a duplicate id makes Add throw ArgumentException.
        /// </summary>
        public ScheduleTelemetry(List<string> active)
        {
            Active = new Dictionary<string, string>();

            foreach (var id in active)
            {
                Active.Add(id, id);
            }
        }

        public ScheduleTelemetry(Dictionary<string, string> active)
        {
            Active = active;
        }

        [JsonProperty]
        public Dictionary<string, string> Active { get; private set; }
    }
}
