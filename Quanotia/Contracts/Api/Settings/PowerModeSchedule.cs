/*
 * Holds a one-off power-mode window with an absolute start and a duration, plus the inverter mode
 * pair to apply; all values are set once in the constructor.
 */
namespace Quanotia.Contracts.Api.Settings
{
    using System;
    using Quanotia.Contracts.Api.Settings;
    using Quanotia.Contracts.DeviceSettings;

    public class PowerModeSchedule
    {
        public PowerModeSchedule(string id, DateTime startTimeUtc, TimeSpan duration, InverterModePair mode)
        {
            this.Id = id;
            this.StartTimeUtc = startTimeUtc;
            this.Duration = duration;
            this.Mode = mode;
        }

        public string Id { get; }
        public DateTime StartTimeUtc { get; }
        public TimeSpan Duration { get; }

        public InverterModePair Mode { get; }
    }
}
