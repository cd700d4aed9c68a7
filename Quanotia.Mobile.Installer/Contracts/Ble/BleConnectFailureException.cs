using System;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    /// <summary>
    /// Thrown when a BLE connection attempt fails.
    /// </summary>
    public class BleConnectFailureException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BleConnectFailureException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="exception">Exception.</param>
        /// <param name="deviceName">Device name.</param>
        /// <param name="deviceId">Device ID.</param>
        /// <param name="state">Connection state.</param>
        public BleConnectFailureException(string message, Exception exception, string deviceName, Guid deviceId, int state)
            : base(message, exception)
        {
            // State is an integer code passed through as given.
            DeviceId = deviceId;
            DeviceName = deviceName;
            DeviceState = state;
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
        /// Gets the device state.
        /// </summary>
        public int DeviceState { get; }
    }
}
