using System;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    public class BleDeviceNotFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BleDeviceNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="id">Device ID.</param>
        public BleDeviceNotFoundException(string message, Guid id)
            : base(message)
        {
            // Only the id is kept, since a device that was not found has no name to report.
            DeviceId = id;
        }

        /// <summary>
        /// Gets the device ID.
        /// </summary>
        public Guid DeviceId { get; }
    }
}
