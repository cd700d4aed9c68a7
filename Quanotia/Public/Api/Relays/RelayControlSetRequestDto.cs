/*
 * Request to change one relay, named by serial number and relay number: SetMode is optional,
 * AddSchedules holds new schedules and DeleteSchedules names schedules to remove by string.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.Relays
{
    /// <summary>
    /// Unlike RelayControlIdDto, this id keeps the serial under InverterSerialNumber and is built
    /// through a constructor.
    /// </summary>
    public class RelayControlId
    {
        public RelayControlId(string inverterSerialNumber, int relayNumber)
        {
            InverterSerialNumber = inverterSerialNumber;
            RelayNumber = relayNumber;
        }


        public string InverterSerialNumber { get; set; }

        public int RelayNumber { get; set; }
    }

    public class RelayControlIdDto
    {
        public string SerialNumber { get; set; }

        public int RelayNumber { get; set; }
    }

    public class RelayControlSetRequestDto : RelayControlIdDto
    {
        public RelayMode? SetMode { get; set; }

        public List<SetRelayScheduleDto> AddSchedules { get; set; }

        public List<string> DeleteSchedules { get; set; }
    }
}
