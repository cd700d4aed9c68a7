/*
 * MediatR notification carrying a connected device's versions, identity and connection time; for
 * non-EMS devices the constructor also derives FirmwareVersion from the firmware string.
 */
using MediatR;
using NodaTime;
using System;
using System.Text.RegularExpressions;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    public class FreshBleConnectionNotification : INotification
    {
        public FreshBleConnectionNotification(Version rossVersion, string deviceId, string serialNumber, string modelName, Instant dateConnected, string firmware, bool isEmsInverter)
        {
            this.RossVersion = rossVersion;
            this.DeviceId = deviceId;
            this.SerialNumber = serialNumber;
            this.ModelName = modelName;
            this.DateConnected = dateConnected;
            this.Firmware = firmware;
            this.IsEmsInverter = isEmsInverter;
            if (!IsEmsInverter)
            {
                // Puts a dot after every two characters except the last pair: "010203" becomes
                // "01.02.03", and "12345" becomes "12.34.5".
                var processedFirmware = Regex.Replace(firmware, @".{2}(?!$)", "$0.");

                // Yields 1.2.3 for "01.02.03"; an unparsable result, or the EMS path, leaves it
                // null.
                FirmwareVersion = Version.TryParse(processedFirmware, out var firmwareVersion) ? firmwareVersion : null;
            }
        }

        public Version RossVersion { get; }
        public string DeviceId { get; }
        public string SerialNumber { get; }
        public string ModelName { get; }
        public Instant? DateConnected { get; }

        public string Firmware { get; }

        public Version FirmwareVersion { get; }

        public bool IsEmsInverter { get; }
    }
}
