/*
 * Wraps one MeterCheckDto with the serial number and device id it should be saved against.
 */
namespace Quanotia.Contracts.Api
{
    public class SaveMeterCheckResultDto
    {
        public SaveMeterCheckResultDto(string serialNumber, MeterCheckDto result, string deviceId)
        {
            SerialNumber = serialNumber;
            Result = result;
            DeviceId = deviceId;
        }

        public string SerialNumber { get; set; }
        public MeterCheckDto Result { get; set; }
        public string DeviceId { get; set; }
    }
}
