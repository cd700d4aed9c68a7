/*
 * Two device applications, with Ross as 0 and Watchdog as 1.
 */
namespace Quanotia.Data.Models
{
    public enum DeviceApplicationName
    {
        Ross,
        Watchdog
    }
}
