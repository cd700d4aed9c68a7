using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    /// <summary>
    /// Provides an abstraction layer over Javelin Native Bluetooth operations
    /// </summary>
    public interface IBleService
    {
        /// <summary>
        /// Indicates if this service has an active device connection
        /// </summary>
        bool HasActiveDeviceConnection { get; }

        /// <summary>
        /// Returns the current device or null
        /// </summary>
        BleDeviceDto CurrentTargetDevice { get; }

        /// <summary>
        /// Connects to the <see cref="IBleService"/> using the supplied <see cref="BleDeviceDto"/> details
        /// </summary>
        /// <param name="device"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task Connect(BleDeviceDto device, CancellationToken cancellationToken = default);

        /// <summary>
        /// Requests a change of mtu for the underlying connected device.
        /// Success or failure is remembered and retried on reconnect just in case.
        /// </summary>
        /// <param name="mtu"></param>
        /// <returns>The new MTU or in some cases the same as the current MTU (Apple devices cant change their mtu, so will return whats given</returns>
        Task<int> RequestMtu(int mtu, CancellationToken cancellationToken = default);

        /// <summary>
        /// Changes the target device and writes out the device id externally
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        bool ChangeTargetDevice(BleDeviceDto device);

        /// <summary>
        /// Initiates a disconnect from the band
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        Task Disconnect(Guid deviceId);


        /// <summary>
        /// Reads a single time from the band using the supplied service and characteristic
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="characteristicId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<byte[]> ReadAsync(Guid serviceId, Guid characteristicId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Writes to the band using the supplied service and characteristic
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="characteristicId"></param>
        /// <param name="bytes"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task WriteAsync(Guid serviceId, Guid characteristicId, byte[] bytes,
            CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Scans for supported devices, returning a list of found <see cref="BleDeviceDto"/>
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <param name="serviceIds"></param>
        /// <returns></returns>
        Task<IReadOnlyCollection<BleDeviceDto>> Scan(CancellationToken cancellationToken, params Guid[] serviceIds);
    }
}
