/*
 * Holds a snapshot of the device's connectivity: two reachability flags, plus the accessibility,
 * type, name and signal strength of its LAN connection. The LAN properties carry SystemStatus and
 * Display attributes that give their log level, role, visibility and display text.
 * WiFiSignalStrength is computed from the LAN type and strength, not stored. Clone returns a
 * shallow copy.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class ConnectionStatus : ICloneable
    {
        public ConnectionStatus()
        {
        }

        /// <summary>
        /// Sets every settable property; WiFiSignalStrength has no parameter because it is derived
        /// from LANConnectionType and LANConnectionSignalStrength.
        /// </summary>
        public ConnectionStatus(
            bool isWIFIAccessable, bool isIOTHubAccessable,
            bool isLANAccessable, SystemStatusEnums.ExternalConnectionType lANConnectionType, string lANConnectionName,
            SystemStatusEnums.SignalStrength? lANConnectionSignalStrength)
        {
            IsWIFIAccessable = isWIFIAccessable;
            IsIOTHubAccessable = isIOTHubAccessable;

            IsLANAccessable = isLANAccessable;
            LANConnectionType = lANConnectionType;
            LANConnectionName = lANConnectionName;
            LANConnectionSignalStrength = lANConnectionSignalStrength;
        }

        public bool IsWIFIAccessable { get; set; }

        public bool IsIOTHubAccessable { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "LAN Connection", Description = "Shows if the inverter has local network connection")]
        public bool IsLANAccessable { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "LAN Connection Type", Description = "Shows the type of LAN connection")]
        public SystemStatusEnums.ExternalConnectionType LANConnectionType { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "LAN Connection Name", Description = "Shows the name of LAN connection")]
        public string LANConnectionName { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "LAN Connection Signal Strength", Description = "Shows the signal strength of LAN connection")]
        public SystemStatusEnums.SignalStrength? LANConnectionSignalStrength { get; set; }

        /// <summary>
        /// Returns LANConnectionSignalStrength only when LANConnectionType is WIFI, otherwise null,
        /// even if a strength is set. For example, with a WIFI type and a set strength it returns
        /// that strength, but with any other type it returns null. Having no setter, it always
        /// reflects the current values of those two properties.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "WiFi Connection Signal Strength", Description = "Shows the signal strength of WiFi connection")]
        public SystemStatusEnums.SignalStrength? WiFiSignalStrength => LANConnectionType == SystemStatusEnums.ExternalConnectionType.WIFI ? LANConnectionSignalStrength : (SystemStatusEnums.SignalStrength?)null;

        /// <summary>
        /// The copy is shallow, but every member is a bool, an enum, a nullable enum or an
        /// immutable string, so changing the copy's properties leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
