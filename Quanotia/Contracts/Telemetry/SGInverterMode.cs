/*
 * Inverter mode codes; values 4 and 6 to 8 are unnamed.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum SGInverterMode : ushort
    {
        Initial = 0,
        Standby = 1,
        Check = 2,
        Online = 3,
        Fault = 5,
        Shutdown = 9
    }
}
