/*
 * Grid standard response mode; codes 0 to 6 and 12 are named.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum StandardOperatingMode : ushort
    {
        NoResponseMode = 0,
        VoltWattDefault = 1,
        VoltVar = 2,
        FixedPowerFactor = 3,
        FixedReactivePower = 4,
        PowerPF = 5,
        Rule21VoltWatt = 6,
        IEEE1547_2018 = 12
    }
}
