using System;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class SmartRelayScheduleItemViewModel : GenericScheduleItemViewModel
    {
        /// <summary>
        /// Adds nothing to the shared schedule fields. It exists as a separate type so that smart
        /// relay schedules can be typed apart from the others.
        /// </summary>
        public SmartRelayScheduleItemViewModel(string id, DateTimeOffset startTime, DateTimeOffset endTime, ScheduleDays? scheduleDays, string timezone) : base(id, startTime, endTime, scheduleDays, timezone)
        {
        }
    }
}
