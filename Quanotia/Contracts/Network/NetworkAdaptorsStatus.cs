/*
 * Immutable snapshot of the device's network adaptors: WLAN, WWAN, LAN, Bluetooth and LTE status,
 * signal values and the connection type, all fixed at construction. Value equality and hashing use
 * only the WLAN, WWAN, LAN, LAN IANA and Bluetooth advertising fields, so two snapshots that
 * differ only in Wi-Fi RSSI, Bluetooth connection, LTE or network type compare equal.
 */
namespace Quanotia.Contracts.Network
{
    public class NetworkAdaptorsStatus
    {
        /// <summary>
        /// The last five parameters are optional, so callers that omit them get a null RSSI and LTE
        /// signal, no Bluetooth connection, an LTE status of None and a network type of
        /// ConnectionTypeNone.
        /// </summary>
        public NetworkAdaptorsStatus(NetworkStatusEnum wlanStatus,
                                     byte? wlanSignal,
                                     string wlanName,
                                     NetworkStatusEnum wwanStatus,
                                     byte? wwanSignal,
                                     NetworkStatusEnum lanStatus,
                                     bool hasLanIana,
                                     bool isBluetoothAdvertising,
                                     decimal? wifiRssi = default,
                                     bool isBluetoothConnected = false,
                                     NetworkStatusEnum lteStatus = NetworkStatusEnum.None,
                                     string lteSignal = null,
                                     NetworkType networkType = NetworkType.ConnectionTypeNone)
        {
            WlanStatus = wlanStatus;
            WlanSignal = wlanSignal;
            WlanName = wlanName;
            WwanStatus = wwanStatus;
            WwanSignal = wwanSignal;
            LanStatus = lanStatus;
            HasLanIana = hasLanIana;
            IsBluetoothAdvertising = isBluetoothAdvertising;
            WifiRssi = wifiRssi;
            IsBluetoothConnected = isBluetoothConnected;
            LTEStatus = lteStatus;
            LTESignal = lteSignal;
            NetworkType = networkType;
        }

        public string WlanName { get; }

        public NetworkStatusEnum WlanStatus { get; }

        /// <summary>
        /// The null state, where no value is yet available is represented by null.
        /// </summary>
        public byte? WlanSignal { get; }

        public NetworkStatusEnum WwanStatus { get; }

        public byte? WwanSignal { get; }

        public NetworkStatusEnum LanStatus { get; }

        public bool HasLanIana { get; }

        public bool IsBluetoothAdvertising { get; }

        public decimal? WifiRssi { get; }

        public bool IsBluetoothConnected { get; }

        public NetworkStatusEnum LTEStatus { get; }

        public string LTESignal { get; }

        public NetworkType NetworkType { get; }

        /// <summary>
        /// Combines the same eight fields that Equals compares, so equal instances get equal
        /// hashes, and shifts each field into its own region before the XOR. For example, a WLAN
        /// signal of 3 adds 3 &lt;&lt; 4 = 48, and a true HasLanIana flips bit 20, adding 1048576.
        /// </summary>
        public override int GetHashCode()
        {
            return (WlanName?.GetHashCode() ?? 0)
                ^ (int) WlanStatus
                ^ ((WlanSignal ?? 0) << 4)
                ^ ((int) WwanStatus << 8)
                ^ ((WwanSignal ?? 0) << 12)
                ^ ((int) LanStatus << 16)
                ^ (HasLanIana ? 1 << 20 : 0)
                ^ (IsBluetoothAdvertising ? 1 << 21 : 0);
        }

        /// <summary>
        /// The null-safe == on the nullable signals treats two nulls as equal, while a null and a 0
        /// differ, even though GetHashCode maps both to 0.
        /// </summary>
        public override bool Equals(object obj)
            => obj is NetworkAdaptorsStatus status &&
                status.WlanName == WlanName &&
                status.WlanStatus == WlanStatus &&
                status.WlanSignal == WlanSignal &&
                status.WwanStatus == WwanStatus &&
                status.WwanSignal == WwanSignal &&
                status.LanStatus == LanStatus &&
                status.HasLanIana == HasLanIana &&
                status.IsBluetoothAdvertising == IsBluetoothAdvertising;
    }
}
