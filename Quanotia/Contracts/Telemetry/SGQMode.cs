/*
 * Reactive power control mode selector, zero for pure active power; values 0 to 9, one per mode.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum SGQMode : ushort
    {
        PureActivePower = 0,
        FixedPowerFactor = 1,
        FixedReactivePower = 2,
        CosPhi = 3,
        VoltVarCEI_PEA = 4,
        AutoVoltWatt = 5,
        FixedReactiveWithVoltWatt = 6,
        VoltVarAS4777 = 7,
        FixedReactivePercent = 8,
        QPCurve = 9
    }
}
