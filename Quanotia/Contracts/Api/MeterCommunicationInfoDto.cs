/*
 * Holds a meter's serial number, its firmware string and an optional meter type code, all fixed at
 * construction.
 */
namespace Quanotia.Contracts.Api
{
    public class MeterCommunicationInfoDto
    {
        public MeterCommunicationInfoDto(string serialNumber, string firmware, string meterType = null)
        {
            SerialNumber = serialNumber;
            Firmware = firmware;
            // The type code comes from the optional meterType argument and is null when the caller
            // leaves it out.
            MeterTypeCode = meterType;
        }

        public string SerialNumber { get; }
        public string Firmware { get; }
        public string MeterTypeCode { get; }
    }
}
