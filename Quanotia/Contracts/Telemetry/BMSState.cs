/*
 * BMS state in a ushort, with Normal as 0.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum BMSState : ushort
    {
        Normal = 0,
        BadComms = 1,
        Warning = 2,
    }
}
