/*
 * Immutable view model for one relay. It holds the relay's id, number and name, its mode, its
 * schedule entries and three nullable flags (installed, base state, override). A null flag stands
 * for a value that was not supplied.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class RelayOperationViewModel
    {
        public RelayOperationViewModel(string id, int relayNumber, string relayName, RelayModes mode, IEnumerable<GenericScheduleItemViewModel> schedules, bool? installed, bool? baseState, bool? @override)
        {
            Id = id;
            RelayNumber = relayNumber;
            RelayName = relayName;
            Mode = mode;
            Schedules = schedules;
            Installed = installed;
            BaseState = baseState;
            Override = @override;
        }

        public string Id { get; }

        public int RelayNumber { get; }
        public string RelayName { get; }
        public RelayModes Mode { get; }
        public IEnumerable<GenericScheduleItemViewModel> Schedules { get; }
        public bool? Installed { get; }
        public bool? BaseState { get; }
        public bool? Override { get; }
    }
}
