/*
 * Pairing lookup outcomes starting at 0x01, so 0 has no name.
 */
namespace Quanotia.Contracts.DeviceManagement
{
    public enum PairingStatus
    {
        DeviceIdDoesNotExist = 0x01,
        SerialNumberDoesNotExist = 0x02,
        NotPaired = 0x03,
        SerialNumberAlreadyPaired = 0x04,
        ValidPairing = 0x05,
    }
}
