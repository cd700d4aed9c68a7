/*
 * Carries one smart relay's settings as a JSON-serialisable record. Newtonsoft.Json builds
 * instances through the full constructor marked for it. The shorter constructor fills only the
 * switching and scheduling fields, so name, installation, load type and both power limits stay
 * null. After construction only Name, Installed and LoadType can change.
 * GetActualDesiredSettingsDto returns a copy that keeps the core settings but drops the power
 * limits and relay-nomination values back to their defaults.
 */
using System;
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.Api.Settings;

public record SmartRelaySettingsDto
{
    /// <summary>
    /// Newtonsoft.Json matches JSON property names to these parameters, ignoring case. A field
    /// missing from the JSON arrives as null, or false for the two plain bools, which is the same
    /// as leaving the default.
    /// </summary>
    [JsonConstructor]
    public SmartRelaySettingsDto(string? name,
                                 bool? installed,
                                 SmartRelayLoadType? loadType,
                                 SmartRelayMode? mode,
                                 bool? enabled,
                                 SmartRelaySource? source,
                                 int? onTrigger,
                                 TimeSpan? onDelay,
                                 int? offTrigger,
                                 TimeSpan? offDelay,
                                 TimeSpan? minRunTime,
                                 TimeSpan? minOffTime,
                                 TimeSpan? dailyRunTimeTarget,
                                 TimeSpan? dailyRunTimeCompletionTime,
                                 bool? dailyRunTimeUseExcessPower,
                                 bool? relayActiveHigh,
                                 string? timeZoneAlias,
                                 int? minTriggerPowerW = null,
                                 int? maxTriggerPowerW = null,
                                 int? nominatedRelay = null,
                                 bool hasMultipleRelays = false,
                                 bool nominatedRelayStartsFromTwo = false)
    {
        Name = name;
        Installed = installed;
        LoadType = loadType;
        Mode = mode;
        Enabled = enabled;
        Source = source;
        OnTrigger = onTrigger;
        OnDelay = onDelay;
        OffTrigger = offTrigger;
        OffDelay = offDelay;
        MinRunTime = minRunTime;
        MinOffTime = minOffTime;
        DailyRunTimeTarget = dailyRunTimeTarget;
        DailyRunTimeCompletionTime = dailyRunTimeCompletionTime;
        DailyRunTimeUseExcessPower = dailyRunTimeUseExcessPower;
        RelayActiveHigh = relayActiveHigh;
        TimeZoneAlias = timeZoneAlias;
        MinTriggerPowerW = minTriggerPowerW;
        MaxTriggerPowerW = maxTriggerPowerW;
        NominatedRelay = nominatedRelay;
        HasMultipleRelays = hasMultipleRelays;
        NominatedRelayStartsFromTwo = nominatedRelayStartsFromTwo;
    }

    /// <summary>
    /// Every property stays null or false here. Only Name, Installed and LoadType can be filled in
    /// later, because the rest have no setter.
    /// </summary>
    public SmartRelaySettingsDto() { }

    /// <summary>
    /// Leaves MinTriggerPowerW and MaxTriggerPowerW null for good. Name, Installed and LoadType
    /// also start null but can be assigned afterwards.
    /// </summary>
    public SmartRelaySettingsDto(SmartRelayMode? mode,
                                 bool? enabled,
                                 SmartRelaySource? source,
                                 int? onTrigger,
                                 TimeSpan? onDelay,
                                 int? offTrigger,
                                 TimeSpan? offDelay,
                                 TimeSpan? minRunTime,
                                 TimeSpan? minOffTime,
                                 TimeSpan? dailyRunTimeTarget,
                                 TimeSpan? dailyRunTimeCompletionTime,
                                 bool? dailyRunTimeUseExcessPower,
                                 bool? relayActiveHigh,
                                 string? timeZoneAlias,
                                 int? nominatedRelay = null,
                                 bool hasMultipleRelays = false,
                                 bool nominatedRelayStartsFromTwo = false)
    {
        Mode = mode;
        Enabled = enabled;
        Source = source;
        OnTrigger = onTrigger;
        OnDelay = onDelay;
        OffTrigger = offTrigger;
        OffDelay = offDelay;
        MinRunTime = minRunTime;
        MinOffTime = minOffTime;
        DailyRunTimeTarget = dailyRunTimeTarget;
        DailyRunTimeCompletionTime = dailyRunTimeCompletionTime;
        DailyRunTimeUseExcessPower = dailyRunTimeUseExcessPower;
        RelayActiveHigh = relayActiveHigh;
        TimeZoneAlias = timeZoneAlias;
        NominatedRelay = nominatedRelay;
        HasMultipleRelays = hasMultipleRelays;
        NominatedRelayStartsFromTwo = nominatedRelayStartsFromTwo;
    }

    /// <summary>
    /// These three have setters, so a caller can fill them in after using the shorter constructor.
    /// </summary>
    public string? Name { get; set; }
    public bool? Installed { get; set; }
    public SmartRelayLoadType? LoadType { get; set; }
    /// <summary>
    /// From here on the properties have no setter, so their values are fixed by whichever
    /// constructor ran.
    /// </summary>
    public SmartRelayMode? Mode { get; }
    public bool? Enabled { get; }
    public SmartRelaySource? Source { get; }
    public TimeSpan? OnDelay { get; }
    public int? OnTrigger { get; }
    public TimeSpan? OffDelay { get; }
    public int? OffTrigger { get; }
    public TimeSpan? MinRunTime { get; }
    public TimeSpan? MinOffTime { get; }
    public TimeSpan? DailyRunTimeTarget { get; }
    public TimeSpan? DailyRunTimeCompletionTime { get; }
    public bool? DailyRunTimeUseExcessPower { get; }
    public bool? RelayActiveHigh { get; }
    public string? TimeZoneAlias { get; }
    public int? MinTriggerPowerW { get; }
    public int? MaxTriggerPowerW { get; }
    public int? NominatedRelay { get; }
    /// <summary>
    /// A plain bool rather than nullable, so it reads false whenever it was not supplied.
    /// </summary>
    public bool HasMultipleRelays { get; }
    public bool NominatedRelayStartsFromTwo { get; }

    /// <summary>
    /// Passes only the first seventeen arguments, so the optional ones fall back to their defaults.
    /// For example, a source with NominatedRelay 2, HasMultipleRelays true and MaxTriggerPowerW
    /// 3000 yields a copy with null, false and null.
    /// </summary>
    public SmartRelaySettingsDto GetActualDesiredSettingsDto()
    {
        // The arguments are positional and follow the constructor's parameter order, OnTrigger
        // before OnDelay, which differs from the order of the property declarations.
        return new SmartRelaySettingsDto(Name, Installed, LoadType, Mode, Enabled,
            Source, OnTrigger, OnDelay, OffTrigger, OffDelay,
            MinRunTime, MinOffTime, DailyRunTimeTarget,
            DailyRunTimeCompletionTime, DailyRunTimeUseExcessPower,
            RelayActiveHigh, TimeZoneAlias);
    }
}
