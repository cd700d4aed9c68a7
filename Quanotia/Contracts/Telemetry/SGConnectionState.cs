/*
 * Connection level, from none to full internet; zero means unknown.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum SGConnectionState : ushort
    {
        Unknown = 0x0000,
        None = 0x0001,
        LocalAccess = 0x0002,
        ConstrainedInternetAccess = 0x0003,
        InternetAccess = 0x0004
    }
}
