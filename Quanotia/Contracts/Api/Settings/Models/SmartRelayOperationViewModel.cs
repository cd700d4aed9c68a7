/*
 * Immutable view model that pairs a smart relay mode with its schedule entries. The mode type
 * comes from the telemetry contracts.
 */
using Quanotia.Contracts.Telemetry;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class SmartRelayOperationViewModel
    {
        public SmartRelayOperationViewModel(SmartRelayMode mode, IEnumerable<SmartRelayScheduleItemViewModel> schedules)
        {
            Mode = mode;
            Schedules = schedules;
        }

        public SmartRelayMode Mode { get; }
        public IEnumerable<SmartRelayScheduleItemViewModel> Schedules { get; }
    }
}
