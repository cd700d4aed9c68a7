using System;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Contracts.Bluetooth.MeterTest;

/// <summary>
/// Immutable settings for one meter test run. RampTarget and NumberOfRamps drive the expected power
/// steps in MeterTestPhaseHelpers.
/// </summary>
public class MeterTestParametersDto
{
    public MeterTestParametersDto(int numberOfRamps, Watt rampTargetInWatts, int rampDelayInMilliseconds, Watt powerCorrelationTolerance,
        int minNumOfCorrelations, int initialBatteryRampInMilliseconds, Watt missingClampThresholdInWatts,
        InverterModeValue direction, TimeSpan timeout, Watt desiredRampTargetInWatts, bool isAcCoupled, Watt batteriesNotRespondingThreshold)
    {
        // NumberOfRamps must be positive; the ramp helpers divide by it, and zero makes that
        // division fail.
        NumberOfRamps = numberOfRamps;
        // The constructor argument rampTargetInWatts is stored as RampTarget.
        RampTarget = rampTargetInWatts;
        RampDelayInMilliseconds = rampDelayInMilliseconds;
        PowerCorrelationTolerance = powerCorrelationTolerance;
        MinNumOfCorrelations = minNumOfCorrelations;
            
        InitialBatteryRampInMilliseconds = initialBatteryRampInMilliseconds;
        MissingClampThresholdInWatts = missingClampThresholdInWatts;
        // Direction sets the sign of the expected ramp: charge gives negative watts, any other
        // value gives positive watts.
        Direction = direction;
        // Timeout bounds the whole run; RampDelayInMilliseconds and
        // InitialBatteryRampInMilliseconds are plain millisecond ints, not TimeSpans.
        Timeout = timeout;
        DesiredRampTargetInWatts = desiredRampTargetInWatts;
        IsAcCoupled = isAcCoupled;
        BatteriesNotRespondingThreshold = batteriesNotRespondingThreshold;
    }

    /// <summary>
    /// Number of power ramps
    /// </summary>
    public int NumberOfRamps { get; }
        
    /// <summary>
    /// How much should we ramp up or down
    /// </summary>
    public Watt RampTarget { get; }
        
    /// <summary>
    /// Delay between power ramps in milliseconds
    /// </summary>
    public int RampDelayInMilliseconds { get; }
        
    /// <summary>
    /// How accurately the telemetry must match the given power ramp
    /// </summary>
    public Watt PowerCorrelationTolerance { get; }
        
    /// <summary>
    /// Must match expected values at least this many times for test succeed
    /// </summary>
    public int MinNumOfCorrelations { get; }
        
    /// <summary>
    /// How long the first ramp step will take in milliseconds
    /// </summary>
    public int InitialBatteryRampInMilliseconds { get; }
        
    /// <summary>
    /// The difference between expected power and actual inverter+batteries power that would indicate
    /// that the clamp isn't measuring all the power delivered. Typically this will be lost power or generated power.
    /// Watch out, solar irradiation can rarely exceed 1kW/m, which can offset the test in smaller systems
    /// </summary>
    public Watt MissingClampThresholdInWatts { get; }
        
    /// <summary>
    /// What direction the meter test will be performed in, either charge or discharge
    /// </summary>
    public InverterModeValue Direction { get; }
        
    /// <summary>
    /// The maximum time that the metertest should be allowed to run
    /// </summary>
    public TimeSpan Timeout { get; }
        
    /// <summary>
    /// The desired power in watts. We need as many ramps as we can get.
    /// </summary>
    public Watt DesiredRampTargetInWatts { get; }
        
    /// <summary>
    /// Passed through unchanged; nothing in this type reads it.
    /// </summary>
    public bool IsAcCoupled { get; }
        
    /// <summary>
    /// If the battery responds with fewer milliwatts than this, go back to the start.
    /// </summary>
    public Watt BatteriesNotRespondingThreshold { get; }


        
}
