/*
 * Converts a telemetry ConnectionStatus into a settable DTO: the constructor copies the access
 * flags, connection name and signal strengths unchanged and turns the LAN connection type enum
 * into a display string through Map.
 */
using Quanotia.Contracts.Telemetry.SystemStatus;

namespace Quanotia.Contracts.Api
{
    public class ConnectStatusDto
    {
        /// <summary>
        /// connectionStatus must not be null, since its members are read without a check.
        /// </summary>
        public ConnectStatusDto(ConnectionStatus connectionStatus)

        {
            this.IsWIFIAccessable = connectionStatus.IsWIFIAccessable;
            this.IsIOTHubAccessable = connectionStatus.IsIOTHubAccessable;
            this.IsLANAccessable = connectionStatus.IsLANAccessable;
            this.LANConnectionType = Map(connectionStatus.LANConnectionType);
            this.LANConnectionName = connectionStatus.LANConnectionName;
            this.LANConnectionSignalStrength = connectionStatus.LANConnectionSignalStrength;
            this.WiFiSignalStrength = connectionStatus.WiFiSignalStrength;
        }

        public bool IsWIFIAccessable { get; set; }

        public bool IsIOTHubAccessable { get; set; }

        public bool IsLANAccessable { get; set; }

        public string LANConnectionType { get; set; }

        public string LANConnectionName { get; set; }

        public SystemStatusEnums.SignalStrength? LANConnectionSignalStrength { get; set; }

        public SystemStatusEnums.SignalStrength? WiFiSignalStrength { get; set; }

        /// <summary>
        /// Any value not listed falls to default and gives "Unknown"; for example ETHERNET gives
        /// "Ethernet" and CONNNECT_4G gives "4G".
        /// </summary>
        private static string Map(SystemStatusEnums.ExternalConnectionType connectionType)
        {
            switch (connectionType)
            {
                case SystemStatusEnums.ExternalConnectionType.WIFI:
                    return "WiFi";
                case SystemStatusEnums.ExternalConnectionType.ETHERNET:
                    return "Ethernet";
                case SystemStatusEnums.ExternalConnectionType.CONNNECT_4G:
                    return "4G";
                default:
                    return "Unknown";
            }
        }
    }
}
