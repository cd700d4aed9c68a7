/*
 * Holds the site settings as read from JSON and turns them into a complete settings object with
 * defaults. Every field is nullable, so a key missing from the JSON stays null and means "not
 * set". WithRossDefaults then replaces each null with a fixed default and turns each whole-second
 * count into a TimeSpan.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quanotia.Utils;

namespace Quanotia.Contracts.DeviceSettings;

/// <summary>
/// Several JSON keys differ from the C# property names ("modbusServerEnable", "inverterRole",
/// "coordinatorSunSpecReversionTimeS"), so renaming a property leaves its JSON key unchanged.
/// </summary>
public record SiteDesiredSettings(
    [property: JsonProperty("modbusServerEnable")]
    bool? ModbusServerEnabled = null,
    [property: JsonProperty("modbusServerUseWhitelist")]
    bool? ModbusServerUseWhitelist = null,
    [property: JsonProperty("modbusServerWhitelist")]
    List<string> ModbusServerWhitelist = null,
    [property: JsonProperty("enableGroupDisconnect")]
    bool? EnableGroupDisconnect = null,
    [property: JsonProperty("inverterRole")]
    SiteRole? Role = null,
    [property: JsonProperty("peers")]
    ComparableDictionary<string, PeerDesiredSettings> Peers = null,
    [property: JsonProperty("heartbeatTimeoutS")]
    int? HeartbeatTimeoutS = null,
    [property: JsonProperty("reconnectGracePeriodS")]
    int? ReconnectGracePeriodS = null,
    [property: JsonProperty("connectionTimeoutS")]
    int? ConnectionTimeoutS = null,
    [property: JsonProperty("coordinatorSunSpecReversionTimeS")]
    int? SunSpecReversionTimeS = null,
    [property: JsonProperty("coordinatorReadOnlyMode")]
    bool? CoordinatorReadOnlyMode = null,
    [property: JsonProperty("rejectModbusWrites")]
    bool? RejectModbusWrites = null,
    [property: JsonProperty("calculator")]
    string Calculator = null,
    [property: JsonProperty("calculatorSettings")]
    ComparableDictionary<string, object> CalculatorSettings = null,
    [property: JsonProperty("calculationIntervalS")]
    int? CalculationIntervalS = null
)
{
    /// <summary>
    /// A null desired object is allowed and yields every default. EnableGroupDisconnect defaults to
    /// true while the other booleans default to false. Role falls back to the enum's zero value,
    /// and Calculator stays null when unset.
    /// </summary>
    public static SiteRossInternalSettings WithRossDefaults(SiteDesiredSettings desired) => new(
        ModbusServerEnabled: desired?.ModbusServerEnabled ?? false,
        ModbusServerUseWhitelist: desired?.ModbusServerUseWhitelist ?? false,
        ModbusServerWhitelist: desired?.ModbusServerWhitelist ?? new List<string>(),
        EnableGroupDisconnect: desired?.EnableGroupDisconnect ?? true,
        Role: desired?.Role ?? default,
        Peers: desired?.Peers ?? new ComparableDictionary<string, PeerDesiredSettings>(),
        HeartbeatTimeout: TimeSpan.FromSeconds(desired?.HeartbeatTimeoutS   ?? 15),
        ReconnectGracePeriod: TimeSpan.FromSeconds(desired?.ReconnectGracePeriodS   ?? 120),
        ConnectionTimeout: TimeSpan.FromSeconds(desired?.ConnectionTimeoutS   ?? 5),
        SunSpecReversionTime: TimeSpan.FromSeconds(desired?.SunSpecReversionTimeS   ?? 90),
        CoordinatorReadOnlyMode: desired?.CoordinatorReadOnlyMode ?? false,
        RejectModbusWrites: desired?.RejectModbusWrites ?? false,
        Calculator: desired?.Calculator,
        CalculatorSettings: desired?.CalculatorSettings ?? new ComparableDictionary<string, object>(),
        CalculationInterval: TimeSpan.FromSeconds(desired?.CalculationIntervalS   ?? 10)
    );
}
