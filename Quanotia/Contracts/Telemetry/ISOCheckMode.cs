/*
 * Two int codes; the default value zero is Normal.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum ISOCheckMode : int
    {
        Normal = 0,
        Cancel = 1
    }
}
