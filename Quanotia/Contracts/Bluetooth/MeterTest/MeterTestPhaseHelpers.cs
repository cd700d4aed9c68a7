/*
 * Builds the per-step power targets for a meter test ramp from MeterTestParametersDto and flips a
 * test direction. Charge steps come out negative and discharge steps positive.
 */
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;
using System;
using System.Linq;

namespace Quanotia.Contracts.Bluetooth.MeterTest;

public static class MeterTestPhaseHelpers
{
    /// <summary>
    /// Any value other than ChargeBattery maps to ChargeBattery, not only DischargeBattery.
    /// </summary>
    public static InverterModeValue Swap(InverterModeValue direction) =>
        InverterModeValue.ChargeBattery == direction ? InverterModeValue.DischargeBattery : InverterModeValue.ChargeBattery;

    /// <summary>
    /// Splits each step evenly over three phases, so RampTarget 6000 W with two ramps gives 1000 W,
    /// then 2000 W per phase.
    /// </summary>
    public static Watt[] GetExpectedPowerRampThreePhase(InverterModeValue direction, MeterTestParametersDto parameters)
    {
        var directionModifier = InverterModeValue.ChargeBattery == direction ? -1m : 1m;
        return Enumerable.Range(1, parameters.NumberOfRamps).Select(step =>parameters.RampTarget/parameters.NumberOfRamps/3*step*directionModifier).ToArray();
    }

    /// <summary>
    /// Step k of N is RampTarget/N*k, so 6000 W over two discharge ramps gives 3000 W, then 6000 W.
    /// NumberOfRamps 0 yields an empty array.
    /// </summary>
    public static Watt[] GetExpectedPowerRamp(InverterModeValue direction, MeterTestParametersDto parameters)
    {
        var directionModifier = InverterModeValue.ChargeBattery == direction ? -1m : 1m;
        return Enumerable.Range(1, parameters.NumberOfRamps).Select(step =>parameters.RampTarget/parameters.NumberOfRamps*step*directionModifier).ToArray();
    }
}
