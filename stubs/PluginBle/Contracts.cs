// Stands in for Plugin.BLE (Plugin.BLE.Abstractions.Contracts): the adapter, device, service and
// characteristic contracts, with the members the installer app's BLE code calls.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.BLE.Abstractions.Contracts
{
    public interface IAdapter
    {
        bool IsScanning { get; }

        ScanMode ScanMode { get; set; }

        /// <summary>
        /// Scan window in milliseconds.
        /// </summary>
        int ScanTimeout { get; set; }

        IReadOnlyList<IDevice> DiscoveredDevices { get; }

        IReadOnlyList<IDevice> ConnectedDevices { get; }

        /// <summary>
        /// Clears DiscoveredDevices and fills it with the devices advertising one of the given
        /// services.
        /// </summary>
        Task StartScanningForDevicesAsync(Guid[] serviceUuids, CancellationToken cancellationToken = default);

        Task StopScanningForDevicesAsync();

        Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, ConnectParameters connectParameters = default,
            CancellationToken cancellationToken = default);

        Task DisconnectDeviceAsync(IDevice device);
    }

    public interface IDevice
    {
        Guid Id { get; }

        string Name { get; }

        int Rssi { get; }

        DeviceState State { get; }

        IReadOnlyList<AdvertisementRecord> AdvertisementRecords { get; }

        /// <summary>
        /// Returns the negotiated MTU.
        /// </summary>
        Task<int> RequestMtuAsync(int requestValue);

        /// <summary>
        /// Returns null when the device offers no such service.
        /// </summary>
        Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = default);
    }

    public interface IService
    {
        /// <summary>
        /// Returns null when the service has no such characteristic.
        /// </summary>
        Task<ICharacteristic> GetCharacteristicAsync(Guid id);
    }

    public interface ICharacteristic
    {
        bool CanRead { get; }

        bool CanWrite { get; }

        Task<byte[]> ReadAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns false when the write was not acknowledged.
        /// </summary>
        Task<bool> WriteAsync(byte[] data, CancellationToken cancellationToken = default);
    }
}
