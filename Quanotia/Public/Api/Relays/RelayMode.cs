/*
 * Relay operating modes; Schedule is first, so it is the default.
 */
namespace Quanotia.Public.Api.Relays
{
    public enum RelayMode
    {
        Schedule,
        LoadOn,
        LoadOff,
        SmartLoadControl,
    }
}
