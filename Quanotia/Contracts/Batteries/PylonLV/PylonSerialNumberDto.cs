/*
 * Adds a serial number string to the raw Pylon message text; both are stored unchecked at
 * construction.
 */
namespace Quanotia.Contracts.Batteries.PylonLV
{
    public class PylonSerialNumberDto : PylonDto
    {
        public PylonSerialNumberDto(string rawMessage, string serialNumber) : base(rawMessage)
        {
            SerialNumber = serialNumber;
        }

        public string SerialNumber { get; }
    }
}
