/*
 * Groups banner targeting criteria: a start and end time, user conditions, and lists of model
 * names, BosGenerations and devices. StartTime and EndTime are zone-less LocalDateTime values, and
 * nothing here checks their order.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NodaTime;

namespace Quanotia.Contracts.Api.AppDashboard
{
    public class Conditions
    {
        public Conditions(
            LocalDateTime startTime,
            LocalDateTime endTime,
            UserConditions users,
            IEnumerable<string> modelNames,
            IEnumerable<string> bosGenerations,
            IEnumerable<string> devices)
        {
            StartTime = startTime;
            EndTime = endTime;
            Users = users;
            ModelNames = modelNames;
            BosGenerations = bosGenerations;
            Devices = devices;
        }

        public LocalDateTime StartTime { get; }

        public LocalDateTime EndTime { get; }

        /// <summary>
        /// Newtonsoft.Json leaves Users out of the serialized output when it is null; it is also
        /// the only property here with a setter.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public UserConditions Users { get; set; }

        public IEnumerable<string> ModelNames { get; }

        public IEnumerable<string> BosGenerations { get; }

        public IEnumerable<string> Devices { get; }
    }
}
