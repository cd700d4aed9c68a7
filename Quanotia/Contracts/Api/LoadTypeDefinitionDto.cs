/*
 * Describes a load type for a relay by name, with its on and off delays and its minimum run and
 * off times, and derives a display name from the name.
 */
using System;
using NodaTime;
using Quanotia.Contracts.Telemetry;
using Quanotia.Extensions;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api
{
    public class LoadTypeDefinitionDto
    {
        public LoadTypeDefinitionDto(string loadType, TimeSpan onDelay, TimeSpan offDelay, TimeSpan minRunTime, TimeSpan minOffTime)
        {
            LoadType = loadType;
            OnDelay = onDelay;
            OffDelay = offDelay;
            MinRunTime = minRunTime;
            MinOffTime = minOffTime;
        }

        public string LoadType { get; }

        /// <summary>
        /// The name is parsed against SmartRelayLoadType with case-sensitive matching, and the
        /// matched value supplies the display name. When LoadType is null or matches nothing, for
        /// example "heater" against a member "Heater", the result is an empty string.
        /// </summary>
        public string DisplayName => Enum.TryParse(LoadType, out SmartRelayLoadType type)
            ? type.GetDisplayName()
            : "";

        public TimeSpan OnDelay { get; }
        public TimeSpan OffDelay { get; }
        public TimeSpan MinRunTime { get; }
        public TimeSpan MinOffTime { get; }
    }
}
