
/*
 * Request body that saves a customer's identity, address and Nmi choice against a device, which is
 * given by its id and serial number and optionally by an installation id.
 */
namespace Quanotia.Contracts.Api
{
    public class SaveCustomerInformationDto
    {
        public string DeviceId { get; set; }
        public string SerialNumber { get; set; }
        public int? InstallationId { get; set; }

        public CustomerInfoDto Identity { get; set; }
        public AddressDto Address { get; set; }

        public string Nmi { get; set; }
        public bool NmiOptOut { get; set; }
    }
}
