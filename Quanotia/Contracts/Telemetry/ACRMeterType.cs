/*
 * Meter type whose value equals its phase count (1 or 3), with 0 Unknown.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum ACRMeterType : ushort
    {
        Unknown = 0,
        ACR1Phase = 1,
        ACR3Phase = 3
    }
}
