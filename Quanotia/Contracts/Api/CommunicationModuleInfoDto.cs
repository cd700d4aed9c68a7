/*
 * Records a communication module's serial number, firmware and model as strings fixed at
 * construction, with no checks on null or format.
 */
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Contracts.Api
{
    public class CommunicationModuleInfoDto
    {
        public CommunicationModuleInfoDto(string serialNumber, string firmware, string model)
        {
            SerialNumber = serialNumber;
            Firmware = firmware;
            Model = model;
        }

        public string SerialNumber { get; }
        public string Firmware { get; }
        public string Model { get; }
    }
}
