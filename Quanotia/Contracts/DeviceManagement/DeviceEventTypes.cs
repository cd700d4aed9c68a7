/*
 * Kinds of device management events; Unknown is the zero default.
 */
namespace Quanotia.Contracts.DeviceManagement
{
    public enum DeviceEventTypes
    {
        Unknown,
        Ross2Migration,
        RossUpdate
    }
}
