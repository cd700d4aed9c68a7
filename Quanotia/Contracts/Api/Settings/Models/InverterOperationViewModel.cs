/*
 * Immutable view model for the inverter part of a control page. It holds the operation type and
 * mode, a power value in watts and the inverter's schedule items.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class InverterOperationViewModel
    {
        /// <summary>
        /// The schedules sequence is stored by reference, not copied, so a lazily built enumerable
        /// is evaluated each time it is read.
        /// </summary>
        public InverterOperationViewModel(InverterOperationTypeEnum type, InverterOperationModeEnum mode, long powerInWatts, IEnumerable<InverterScheduleItemViewModel> schedules)
        {
            Type = type;
            Mode = mode;
            PowerInWatts = powerInWatts;
            Schedules = schedules;
        }

        public InverterOperationTypeEnum Type { get; }
        public InverterOperationModeEnum Mode { get; }
        public long PowerInWatts { get; }
        public IEnumerable<InverterScheduleItemViewModel> Schedules { get; }
    }
}
