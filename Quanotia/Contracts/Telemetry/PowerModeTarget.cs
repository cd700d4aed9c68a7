/*
 * Positional record holding a target inverter mode and power, its source, and optional priority,
 * promotion and actual-value fields.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry;

/// <summary>
/// Only Mode, Power and Source are required; the other parameters default to zero, false or null.
/// </summary>
public record PowerModeTarget(
    InverterModeValue Mode,
    Watt Power,
    PowerModeSource Source,
    int Priority = 0,
    bool AllowPromotion = false,
    bool BeenPromoted = false,
    string? Comment = null,
    InverterModeValue? ActualMode = null,
    int? ActualPower = null,
    decimal? ActualGenerationLimitPct = null
);
