/*
 * Immutable status of the WLAN, WWAN and LAN adaptors: a status for each, an optional signal byte
 * for WLAN and WWAN, and the HasLanIana flag. It can be built by copying the same six fields from
 * a Contracts.Network.NetworkAdaptorsStatus. It can also be built from separate values, where the
 * wifi parameters fill the Wlan properties.
 */
namespace Quanotia.Contracts.Bluetooth
{
    public class NetworkAdaptorStatusDto
    {
        /// <summary>
        /// The source must not be null, because its members are read directly.
        /// </summary>
        public NetworkAdaptorStatusDto(Contracts.Network.NetworkAdaptorsStatus networkStatus)
        {
            this.WlanStatus = networkStatus.WlanStatus;
            this.WlanSignal = networkStatus.WlanSignal;
            this.WwanStatus = networkStatus.WwanStatus;
            this.WwanSignal = networkStatus.WwanSignal;
            this.LanStatus = networkStatus.LanStatus;
            this.HasLanIana = networkStatus.HasLanIana;
        }
        public NetworkAdaptorStatusDto(Contracts.Network.NetworkStatusEnum wifiStatus, byte? wifiSignal, Contracts.Network.NetworkStatusEnum wwanStatus, byte? wwanSignal, Contracts.Network.NetworkStatusEnum lanStatus, bool hasLanIana)
        {
            WlanStatus = wifiStatus;
            WlanSignal = wifiSignal;
            WwanStatus = wwanStatus;
            WwanSignal = wwanSignal;
            LanStatus = lanStatus;
            HasLanIana = hasLanIana;
        }

        public Contracts.Network.NetworkStatusEnum WlanStatus { get; }
        public byte? WlanSignal { get; }
        public Contracts.Network.NetworkStatusEnum WwanStatus { get; }
        public byte? WwanSignal { get; }
        public Contracts.Network.NetworkStatusEnum LanStatus { get; }
        public bool HasLanIana { get; }
    }
}
