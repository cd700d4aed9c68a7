/*
 * Exception that wraps an inner exception and records which operation and device it concerned.
 */
using System;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    public class BleDeviceDisconnectedException : Exception
    {
        public BleDeviceDisconnectedException(string message, Exception innerException, string operation, Guid deviceId) : base(message, innerException)
        {
            Operation = operation;
            DeviceId = deviceId;
        }

        /// <summary>
        /// Free-form text; no set of values is enforced here.
        /// </summary>
        public string Operation { get; }
        public Guid DeviceId { get; }
    }

}
