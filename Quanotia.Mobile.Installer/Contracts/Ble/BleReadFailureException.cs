using System;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    /// <summary>
    /// Read failure exception.
    /// </summary>
    public class BleReadFailureException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BleReadFailureException"/> class.
        /// </summary>
        /// <param name="deviceId">Device identifier.</param>
        /// <param name="deviceName">Device name.</param>
        /// <param name="serviceId">Service identifier.</param>
        /// <param name="characteristicId">Characteristic identifier.</param>
        /// <param name="message">Message.</param>
        public BleReadFailureException(Guid deviceId, string deviceName, Guid serviceId, Guid characteristicId, string message)
            : base(message)
        {
            // This overload has no inner exception; use the other one to keep the cause.
            DeviceId = deviceId;
            DeviceName = deviceName;
            ServiceId = serviceId;
            CharacteristicId = characteristicId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BleReadFailureException"/> class.
        /// </summary>
        /// <param name="deviceId">Device identifier.</param>
        /// <param name="deviceName">Device name.</param>
        /// <param name="serviceId">Service identifier.</param>
        /// <param name="characteristicId">Characteristic identifier.</param>
        /// <param name="message">Message.</param>
        /// <param name="innerException">Inner exception.</param>
        public BleReadFailureException(Guid deviceId, string deviceName, Guid serviceId, Guid characteristicId, string message, Exception innerException)
            : base(message, innerException)
        {
            // Same fields as the simpler overload, plus the original cause.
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
