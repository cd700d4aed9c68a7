/*
 * Result of registering an inverter: the serial number, the site id returned for it, and any
 * warning texts, all fixed at construction.
 */
namespace Quanotia.Public.Api.RegisterInverter
{
    public class RegisterInverterResponseDto
    {
        public RegisterInverterResponseDto(string serialNumber, string siteId, string[] warnings)
        {
            SerialNumber = serialNumber;
            SiteId = siteId;
            Warnings = warnings;
        }

        public string SerialNumber { get; }

        public string SiteId { get; }

        public string[] Warnings { get; }
    }
}
