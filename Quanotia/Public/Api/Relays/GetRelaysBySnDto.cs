/*
 * Lists the relays of one inverter keyed by serial number; the serial number is wrapped in
 * InverterSnId so the type meets IWithId with a class id, as ResultMultiple2 requires.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.Relays
{
    public class InverterSnId
    {
        public InverterSnId(string serialNumber)
        {
            InverterSerialNumber = serialNumber;
        }

        public string InverterSerialNumber { get; }
    }

    public class GetRelaysBySnDto : IWithId<InverterSnId>
    {
        public GetRelaysBySnDto(string serialNumber, List<GetRelayDto> relays)
        {
            Id = new InverterSnId(serialNumber);
            Relays = relays;
        }

        public InverterSnId Id { get; }

        public List<GetRelayDto> Relays { get; }
    }
}
