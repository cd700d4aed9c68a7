/*
 * Wraps a Plugin.BLE adapter to scan for devices, classify them, connect and disconnect them, and
 * negotiate MTU. Scan results come from the adapter's discovered and connected lists, merged by
 * device Id and mapped to BleDeviceDto, with flags taken from names and advertisement records.
 * Connect and ChangeTargetDevice set the shared ActiveDevice and CurrentTargetDevice pair, which
 * Disconnect clears and RequestMtu reads, so RequestMtu needs one of them to have run first.
 * Scanning and connecting both stop any scan in progress before they start.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.Exceptions;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Mobile.Installer.Contracts.Ble;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    public partial class BleService : IBleService
    {
        private readonly IAdapter adapter;

        /// <summary>
        /// Default scan length used by the public Scan overload; it reaches the adapter as 6000
        /// milliseconds.
        /// </summary>
        public static readonly TimeSpan ScanTimeout = TimeSpan.FromSeconds(6);

        /// <summary>
        /// Holds the value last returned by RequestMtu; before any request it reads 21.
        /// </summary>
        public int Mtu { get; private set; } = 21;

        public BleService(IAdapter adapter)
        {
            this.adapter = adapter;
        }

        /// <summary>
        /// Device that RequestMtu talks to; Connect or ChangeTargetDevice sets it, and Disconnect
        /// clears it together with CurrentTargetDevice.
        /// </summary>
        private IDevice ActiveDevice { get; set; } = null;

        public BleDeviceDto CurrentTargetDevice { get; private set; }

        /// <summary>
        /// ChangeTargetDevice can select a device that is only discovered, so a non-null
        /// ActiveDevice alone does not mean a live link; the state check covers that case.
        /// </summary>
        public bool HasActiveDeviceConnection => ActiveDevice != null && ActiveDevice.State == DeviceState.Connected;

        public async Task<IReadOnlyCollection<BleDeviceDto>> Scan(
            CancellationToken cancellationToken,
            params Guid[] serviceIds
        )
        {
            IReadOnlyCollection<BleDeviceDto> discoveredDevices =
                await Scan(cancellationToken, ScanTimeout, serviceIds).ConfigureAwait(false);
            return discoveredDevices;
        }

        private async Task<IReadOnlyCollection<BleDeviceDto>> Scan(
            CancellationToken cancellationToken,
            TimeSpan timeout,
            params Guid[] serviceIds
        )
        {
            // Release any existing scan task
            if (adapter.IsScanning)
            {
                // A scan in progress is stopped first so the new mode, timeout and service filter
                // apply to a fresh scan.
                await adapter.StopScanningForDevicesAsync().ConfigureAwait(false);
            }

            // Cancelling the token also stops the scan, in addition to the token being passed to
            // the start call below.
            cancellationToken.Register(() => adapter.StopScanningForDevicesAsync());

            adapter.ScanMode = ScanMode.LowLatency;
            // The adapter takes its timeout as whole milliseconds, so the default 6 seconds
            // becomes 6000.
            adapter.ScanTimeout = (int)timeout.TotalMilliseconds;
            // The device lists are read only after this await returns, so they reflect the
            // finished scan.
            await adapter.StartScanningForDevicesAsync(serviceIds, cancellationToken: cancellationToken)
                .ConfigureAwait(true);

            // Union keeps the first instance for each Id, so a device in both lists appears once,
            // as its discovered entry; for example, discovered A,B plus connected B,C gives A,B,C.
            List<IDevice> allDevices =
                adapter.DiscoveredDevices.Union(adapter.ConnectedDevices, new BleDeviceComparer()).ToList();
            List<BleDeviceDto> mapped = allDevices.Select(MapToBleDevice).ToList();
            return mapped;
        }

        private BleDeviceDto MapToBleDevice(IDevice device)
        {
            // An empty advertised name is turned into null, so consumers only have to check one
            // "no name" case.
            string? name = string.IsNullOrEmpty(device.Name) ? null : device.Name;
            BleDeviceDto dto = new BleDeviceDto(device.Id, name, device.Rssi)
            {
                IsConnected = IsConnected(device),
                IsRoss1Device = IsRossOneDevice(device),
                IsEmsInverter = IsEmsInverter(device),
            };

            return dto;
        }

        private bool IsConnected(IDevice device)
        {
            // Checks by Id against the adapter's current connected list, not against the device's
            // own state.
            return adapter.ConnectedDevices.Any(x => x.Id == device.Id);
        }

        /// <summary>
        /// Returns the 2-byte service id that IsEmsInverter checks, or two zero bytes when no
        /// record fits.
        /// </summary>
        private static Span<byte> GetService16BitId(IDevice device)
        {
            // The 128-bit record is looked up first, and the 16-bit record is read only when no
            // 128-bit record exists.
            byte[]? serviceId =
                device.AdvertisementRecords.FirstOrDefault(x =>
                        x.Type == AdvertisementRecordType.UuidsComplete128Bit)
                    ?.Data;
            if (serviceId == null)
            {
                // If that doesn't exist, try the complete 16-bit service ids
                serviceId =
                    device.AdvertisementRecords.FirstOrDefault(x =>
                            x.Type == AdvertisementRecordType.UuidsComplete16Bit)
                        ?.Data;
            }

            Span<byte> invalid = new byte[2];
            if (serviceId == null)
            {
                return invalid;
            }

            // Only data of exactly two bytes passes, so a 128-bit record found above also gives
            // the zero result.
            if (serviceId.Length != 2)
            {
                return invalid;
            }

            return serviceId.AsSpan();
        }

        /// <summary>
        /// Builds a 16-byte service id in the layout Guid.ToByteArray produces, so IsRossOneDevice
        /// can compare bytes directly; returns sixteen zero bytes when the record is missing or has
        /// an unexpected length.
        /// </summary>
        private static Span<byte> GetServiceId(IDevice device)
        {
            byte[]? serviceId =
                device.AdvertisementRecords.FirstOrDefault(x =>
                        x.Type == AdvertisementRecordType.UuidsComplete128Bit)
                    ?.Data;

            Span<byte> guidBytes = new byte[16];
            if (serviceId == null)
            {
                return guidBytes;
            }

            // An 18-byte record is accepted by dropping its first two bytes and keeping the
            // remaining 16.
            if (serviceId.Length == 18)
            {
                serviceId = serviceId.Skip(2).ToArray();
            }
            else if (serviceId.Length != 16)
            {
                return guidBytes;
            }

            // Bytes 0-3, 4-5 and 6-7 are each reversed within their group, and bytes 8-15 are
            // copied as they are, to match Guid's mixed byte order; for example, a leading 00 11
            // 22 33 becomes 33 22 11 00.
            guidBytes[0] = serviceId[3];
            guidBytes[1] = serviceId[2];
            guidBytes[2] = serviceId[1];
            guidBytes[3] = serviceId[0];
            guidBytes[4] = serviceId[5];
            guidBytes[5] = serviceId[4];
            guidBytes[6] = serviceId[7];
            guidBytes[7] = serviceId[6];
            guidBytes[8] = serviceId[8];
            guidBytes[9] = serviceId[9];
            guidBytes[10] = serviceId[10];
            guidBytes[11] = serviceId[11];
            guidBytes[12] = serviceId[12];
            guidBytes[13] = serviceId[13];
            guidBytes[14] = serviceId[14];
            guidBytes[15] = serviceId[15];

            return guidBytes;
        }

        private static bool IsEmsInverter(IDevice device)
        {
            // A device matches by name prefix (case-sensitive, current-culture StartsWith) or by
            // its 2-byte service id equalling a fixed value; a null name fails the prefix tests,
            // and the zero fallback from GetService16BitId never equals F3 C9.
            return device.Name?.StartsWith("EMS") == true ||
                   device.Name?.StartsWith("EM1") == true ||
                   device.Name?.StartsWith("EM2") == true ||
                   GetService16BitId(device).SequenceEqual(new byte[] { 0xF3, 0xC9 });
        }

        private static bool IsRossOneDevice(IDevice device)
        {
            Span<byte> deviceServiceId = GetServiceId(device);
            // The comparison is against the catalogue id's ToByteArray output, which is why
            // GetServiceId reorders the advertised bytes into that layout.
            return deviceServiceId.SequenceEqual(
                BleCatalogue.ConfigurationService.RossOneServiceId.ToByteArray());
        }

        public async Task Disconnect(Guid deviceId)
        {
            // Only a device the adapter lists as connected is disconnected; an unknown id skips
            // the adapter call.
            IDevice device = adapter.ConnectedDevices.FirstOrDefault(x => x.Id == deviceId);

            if (device != null)
            {
                await adapter.DisconnectDeviceAsync(device).ConfigureAwait(false);
            }

            // Active state is cleared whenever the id matches, even if the device was not in the
            // connected list.
            if (ActiveDevice?.Id == deviceId)
            {
                ActiveDevice = null;
                CurrentTargetDevice = null;
            }
        }

        public async Task Connect(BleDeviceDto device, CancellationToken cancellationToken)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            var deviceId = device.Id;
            // Release any existing scan task
            if (adapter.IsScanning)
            {
                await adapter.StopScanningForDevicesAsync().ConfigureAwait(false);
            }

            var connectedDevice = adapter.ConnectedDevices?
                .FirstOrDefault(x => x.Id == deviceId);
            // A device that is already connected or connecting becomes the active device without a
            // new connection attempt.
            if (connectedDevice != null &&
                (connectedDevice.State == DeviceState.Connected || connectedDevice.State == DeviceState.Connecting))
            {
                ActiveDevice = connectedDevice;
                CurrentTargetDevice = device;
                return;
            }

            // Short pause after stopping the scan; a cancelled token ends the call here with an
            // exception.
            await Task.Delay(TimeSpan.FromMilliseconds(50), cancellationToken).ConfigureAwait(false);
            ConnectParameters parameters = new ConnectParameters(false, true);
            var discoveredDevice = adapter.DiscoveredDevices?
                .FirstOrDefault(x => x.Id == deviceId);
            // The device must be known to the adapter from a scan or an earlier connection; a
            // connected-list entry in another state, such as disconnected, still passes this
            // check.
            if (discoveredDevice == null && connectedDevice == null)
            {
                throw new BleDeviceNotFoundException($"Cannot connect to known device {deviceId}", deviceId);
            }

            try
            {
                ActiveDevice = await adapter.ConnectToKnownDeviceAsync(
                        deviceId, parameters,
                        cancellationToken)
                    .ConfigureAwait(false);
                // Both ActiveDevice and CurrentTargetDevice are set only after the connection
                // succeeds, so a failure leaves them as they were.
                CurrentTargetDevice = device;
            }
            catch (DeviceConnectionException e)
            {
                // The adapter error is wrapped together with the last known device state; at least
                // one of the two lookups is non-null because of the check above.
                throw new BleConnectFailureException(
                    $"Failed to connect to bluetooth device {e.DeviceName}: {e.Message}",
                    e, e.DeviceName, e.DeviceId, (int)(discoveredDevice ?? connectedDevice).State);
            }

            // Wait for connection to be fully established properly
            await Task.Delay(TimeSpan.FromMilliseconds(50), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Switches the active device without connecting; connected entries win over discovered
        /// ones, and if neither list holds the id it returns false and leaves the state unchanged.
        /// </summary>
        public bool ChangeTargetDevice(BleDeviceDto device)
        {
            IDevice? connectedDevice = adapter.ConnectedDevices
                .FirstOrDefault(x => x.Id == device.Id);
            if (connectedDevice != null)
            {
                ActiveDevice = connectedDevice;
                CurrentTargetDevice = device;
                return true;
            }

            IDevice? discoveredDevice = adapter.DiscoveredDevices
                .FirstOrDefault(x => x.Id == device.Id);
            if (discoveredDevice != null)
            {
                ActiveDevice = discoveredDevice;
                CurrentTargetDevice = device;
                return true;
            }

            return false;
        }

        public async Task<int> RequestMtu(int mtu, CancellationToken cancellationToken = default)
        {
            // ActiveDevice must already be set by Connect or ChangeTargetDevice.
            try
            {
                // Stores the value the device returns, which can differ from the requested one,
                // and that stored value is what the method returns.
                Mtu = await ActiveDevice.RequestMtuAsync(mtu).ConfigureAwait(false);
            }
            catch (Exception e) when (e.Message.EndsWith("disconnected while requesting MTU.", true,
                CultureInfo.InvariantCulture))
            {
                // Only an exception whose message ends with the disconnect text, compared
                // case-insensitively, is translated; any other exception passes through unchanged.
                throw new BleDeviceDisconnectedException($"Ble device disconnected while request MTU = {mtu}", e,
                    "RequestMtu", ActiveDevice.Id);
            }

            // Cancellation during this pause throws even though Mtu has already been updated.
            await Task.Delay(TimeSpan.FromMilliseconds(50), cancellationToken).ConfigureAwait(false);
            return Mtu;
        }
    }
}
