// Stands in for Plugin.BLE (Plugin.BLE.Abstractions.Exceptions): the exceptions the installer
// app's BLE code catches.
using System;

namespace Plugin.BLE.Abstractions.Exceptions
{
    public class DeviceConnectionException : Exception
    {
        /// <summary>
        /// Internal here, so only this assembly can raise it; Plugin.BLE's constructor is public.
        /// </summary>
        internal DeviceConnectionException(Guid deviceId, string deviceName, string message)
            : base(message)
        {
            DeviceId = deviceId;
            DeviceName = deviceName;
        }

        public Guid DeviceId { get; }

        public string DeviceName { get; }
    }

    public class CharacteristicReadException : Exception
    {
        internal CharacteristicReadException(string message)
            : base(message)
        {
        }
    }
}
