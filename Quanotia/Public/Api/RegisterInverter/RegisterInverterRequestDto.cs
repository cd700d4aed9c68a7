/*
 * Request to register an inverter, grouping the serial number, NMI, owner, address and solar
 * details; every property is get-only, so values are fixed at construction.
 */
namespace Quanotia.Public.Api.RegisterInverter
{
    public class RegisterInverterRequestDto
    {
        /// <summary>
        /// nmiOptOut defaults to null, so callers that omit it leave NmiOptOut unset rather than
        /// false.
        /// </summary>
        public RegisterInverterRequestDto(string serialNumber, string nmi, RegisterInverterOwnerDto identity, RegisterInverterAddressDto address, RegisterInverterSolarDto solarInformation, bool? nmiOptOut = null)
        {
            SerialNumber = serialNumber;
            NMI = nmi;
            Identity = identity;
            Address = address;
            SolarInformation = solarInformation;
            NmiOptOut = nmiOptOut;
        }

        public string SerialNumber { get; }

        public string NMI { get; }

        public RegisterInverterOwnerDto Identity { get; }

        public RegisterInverterAddressDto Address { get; }

        public RegisterInverterSolarDto SolarInformation { get; }

        public bool? NmiOptOut { get; }
    }
}
