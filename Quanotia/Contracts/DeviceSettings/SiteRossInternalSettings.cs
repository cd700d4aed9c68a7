/*
 * Holds a site's internal configuration: Modbus server access, group disconnect, site role,
 * desired settings per peer, connection timing, and a named calculator with its options and
 * interval. AsReported turns it into the reported form.
 */
using System;
using System.Collections.Generic;
using Quanotia.Utils;

namespace Quanotia.Contracts.DeviceSettings;

/// <summary>
/// Being a record, it gets value-based equality and non-destructive `with` copies from the
/// language, and each positional parameter becomes an init-only property.
/// </summary>
public record SiteRossInternalSettings(bool ModbusServerEnabled,
                                       bool ModbusServerUseWhitelist,
                                       List<string> ModbusServerWhitelist,
                                       bool EnableGroupDisconnect,
                                       SiteRole Role,
                                       ComparableDictionary<string, PeerDesiredSettings> Peers,
                                       TimeSpan HeartbeatTimeout,
                                       TimeSpan ReconnectGracePeriod,
                                       TimeSpan ConnectionTimeout,
                                       TimeSpan SunSpecReversionTime,
                                       bool CoordinatorReadOnlyMode,
                                       bool RejectModbusWrites,
                                       string Calculator,
                                       ComparableDictionary<string, object> CalculatorSettings,
                                       TimeSpan CalculationInterval)
{
    /// <summary>
    /// Leaves out the whitelist, peers and calculator settings. Each TimeSpan becomes whole seconds
    /// by casting TotalSeconds to int, which truncates toward zero: 90.9 s reports as 90 and 0.5 s
    /// as 0.
    /// </summary>
    public SiteReportedSettings AsReported() => new(
        ModbusServerEnabled,
        ModbusServerUseWhitelist,
        EnableGroupDisconnect, 
        Role, 
        (int)HeartbeatTimeout.TotalSeconds, 
        (int)ReconnectGracePeriod.TotalSeconds, 
        (int)ConnectionTimeout.TotalSeconds, 
        (int)SunSpecReversionTime.TotalSeconds, 
        CoordinatorReadOnlyMode, 
        RejectModbusWrites, 
        Calculator, 
        (int)CalculationInterval.TotalSeconds);
}
