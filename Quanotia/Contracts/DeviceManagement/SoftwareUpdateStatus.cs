/*
 * Software update states, with Unknown as the explicit zero default.
 */
namespace Quanotia.Contracts.DeviceManagement
{
    public enum SoftwareUpdateStatus
    {
        Unknown = 0x00,
        DeviceUnavailable = 0x01,
        OK = 0x02,
        NotPending = 0x03,
        Pending = 0x04,
        InProgress = 0x05,
        NotReady = 0x06,
    }
}
