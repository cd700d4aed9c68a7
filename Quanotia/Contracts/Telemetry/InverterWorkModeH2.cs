/*
 * Sixteen-bit work state codes 0 to 9; these are sequential values, not flags.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum InverterWorkModeH2 : ushort
    {
        Initialise = 0,
        Wait = 1,
        Standby = 2,
        OffGrid = 3,
        Ongrid = 4,
        Fault = 5,
        Upgrade = 6,
        Debug = 7,
        Check = 8,
        Reset = 9
    }
}
