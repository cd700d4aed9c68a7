using System;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    /// <summary>
    /// Thrown when a specified BLE service isn't available on the remote BLE device.
    /// </summary>
    public class BleServiceNotFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BleServiceNotFoundException"/> class.
        /// </summary>
        /// <param name="deviceId">Device identifier.</param>
        /// <param name="deviceName">Device name.</param>
        /// <param name="serviceId">Service identifier.</param>
        /// <param name="characteristicId">Characteristic identifier.</param>
        /// <param name="message">Message.</param>
        public BleServiceNotFoundException(
            Guid deviceId,
            string deviceName,
            Guid serviceId,
            Guid characteristicId,
            string message)
            : base(message)
        {
            // The characteristic id is also stored, recording which read or write needed the
            // missing service.
            DeviceId = deviceId;
            DeviceName = deviceName;
            ServiceId = serviceId;
            CharacteristicId = characteristicId;
        }

        /// <summary>
        /// Gets the device ID.
        /// </summary>
        public Guid DeviceId { get; }

        /// <summary>
        /// Gets the device name.
        /// </summary>
        public string DeviceName { get; }

        /// <summary>
        /// Gets the service ID.
        /// </summary>
        public Guid ServiceId { get; }

        /// <summary>
        /// Gets the characteristic ID.
        /// </summary>
        public Guid CharacteristicId { get; }
    }
}
