/*
 * Read-only view of one relay: its number, name, mode, schedules, NormallyOpen flag and whether
 * smart control is enabled.
 */
using Quanotia.Public.Api.Schedule;
using System.Collections.Generic;

namespace Quanotia.Public.Api.Relays
{
    public class GetRelayDto
    {
        /// <summary>
        /// Schedules keeps a reference to the list passed in, so later changes to that list show
        /// through this object.
        /// </summary>
        public GetRelayDto(int relayNumber, string relayName, RelayMode mode, List<GetRelayScheduleDto> schedules, bool normallyOpen, bool isSmartEnabled)
        {
            RelayNumber = relayNumber;
            RelayName = relayName;
            Mode = mode;
            Schedules = schedules;
            NormallyOpen = normallyOpen;
            IsSmartEnabled = isSmartEnabled;
        }

        public int RelayNumber { get; }

        public string RelayName { get; }

        public RelayMode Mode { get; }

        public List<GetRelayScheduleDto> Schedules { get; }

        public bool NormallyOpen { get; }

        public bool IsSmartEnabled { get; }
    }
}
