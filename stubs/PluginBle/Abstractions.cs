// Stands in for Plugin.BLE (Plugin.BLE.Abstractions): the value types the installer app's BLE code
// reads from the adapter and its devices. Only the members that code calls are here.
using System;

namespace Plugin.BLE.Abstractions
{
    public enum ScanMode
    {
        LowLatency = 3
    }

    public enum DeviceState
    {
        Disconnected,
        Connecting,
        Connected
    }

    /// <summary>
    /// Advertisement data types, numbered as in the Bluetooth assigned numbers.
    /// </summary>
    public enum AdvertisementRecordType
    {
        UuidsComplete16Bit = 0x03,
        UuidsComplete128Bit = 0x07
    }

    public class AdvertisementRecord
    {
        public AdvertisementRecord(AdvertisementRecordType type, byte[] data)
        {
            Type = type;
            Data = data;
        }

        public AdvertisementRecordType Type { get; }

        public byte[] Data { get; }
    }

    /// <summary>
    /// The stand-in's links need no connect options.
    /// </summary>
    public struct ConnectParameters
    {
        public ConnectParameters(bool autoConnect = false, bool forceBleTransport = false)
        {
        }
    }
}
