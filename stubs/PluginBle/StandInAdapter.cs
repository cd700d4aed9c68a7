// Stands in for the Bluetooth adapter of Plugin.BLE and for the inverters around it: the devices in
// radio range are set from outside (Devices), a scan finds those that advertise one of the asked
// services, and a connect reaches a device only while it is in range.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.Exceptions;

namespace Plugin.BLE.StandIn
{
    public class StandInAdapter : IAdapter
    {
        private readonly List<IDevice> discoveredDevices = new List<IDevice>();

        /// <summary>
        /// Every device around the phone, in range or not.
        /// </summary>
        public IList<StandInDevice> Devices { get; } = new List<StandInDevice>();

        public bool IsScanning { get; private set; }

        public ScanMode ScanMode { get; set; }

        public int ScanTimeout { get; set; }

        public IReadOnlyList<IDevice> DiscoveredDevices
        {
            get
            {
                lock (discoveredDevices)
                {
                    return discoveredDevices.ToList();
                }
            }
        }

        public IReadOnlyList<IDevice> ConnectedDevices =>
            Devices.Where(x => x.State == DeviceState.Connected).ToList<IDevice>();

        /// <summary>
        /// Every advertising device in range answers at once, so the scan ends without waiting out
        /// ScanTimeout.
        /// </summary>
        public Task StartScanningForDevicesAsync(Guid[] serviceUuids, CancellationToken cancellationToken = default)
        {
            IsScanning = true;
            lock (discoveredDevices)
            {
                discoveredDevices.Clear();
                discoveredDevices.AddRange(Devices.Where(x =>
                    x.InRange && x.Advertising && x.AdvertisedServiceIds.Any(serviceUuids.Contains)));
            }

            IsScanning = false;
            return Task.CompletedTask;
        }

        public Task StopScanningForDevicesAsync()
        {
            IsScanning = false;
            return Task.CompletedTask;
        }

        public Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, ConnectParameters connectParameters = default,
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            StandInDevice device = Devices.FirstOrDefault(x => x.Id == deviceGuid);
            if (device == null || !device.InRange)
            {
                throw new DeviceConnectionException(deviceGuid, device?.Name, $"Could not connect to device {deviceGuid}");
            }

            device.State = DeviceState.Connected;
            return Task.FromResult<IDevice>(device);
        }

        public Task DisconnectDeviceAsync(IDevice device)
        {
            ((StandInDevice)device).State = DeviceState.Disconnected;
            return Task.CompletedTask;
        }
    }
}
