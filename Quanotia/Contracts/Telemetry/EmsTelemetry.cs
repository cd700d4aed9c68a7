using Quanotia.Contracts.Telemetry.Enums;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    public class EmsTelemetry
    {
        public EmsTelemetry()
        {
        }

        // General

        // Ready shows whether the inverter device is ready for use. 1: DEVICE_READY(After the device has been initialised). 0: DEVICE_NOT_READY
        // Source: N/A
        public bool Ready { get; set; }

        // Uptime is seconds that the device has been running (powered up) for.
        // Source: N/A
        public uint Uptime { get; set; }

        // Transmitted bytes from the EMS device (since last powered up).
        // Source: N/A
        public uint RxKilobytes { get; set; }

        // Transmitted bytes to the EMS device (since last powered up).
        // Source: N/A
        public uint TxKilobytes { get; set; }

        // Wifi (or Wired)

        // BLE connection status shows the BLE connection status of the device.
        // Source: N/A
        public bool BLEConnectionStatus { get; set; }

        // BLE advertising status shows whether a BLE connection is visible to be connected to, or not.
        // Source: N/A
        public bool BLEAdvertisingStatus { get; set; }

        // NTP time last sync is the time that time when the last time sync was with the NTP servers. 
        // This is shown as local time of device as would have been at time of writing to property. 
        // Timezone of device can help with calculations on time sync, etc, if needed (and not removed from firmware).
        //
        // Source: N/A
        public string NTPTimeLastSync { get; set; }

        // Connection status shows the connection status of the server at the data transmission layer.
        // Source: N/A
        public int ConnectionStatus { get; set; }

        // Wifi configuration, if connection using wired connection (false).
        // Source: N/A
        public int LANConnectionStatus { get; set; }

        // Wifi configuration, if connection using wifi connection (true).
        // Source: N/A
        public int WifiConnectionStatus { get; set; }

        // Cumulative all active schedule run times.
        public uint RelayOverallRunTime { get; set; }

        // How good the wifi signal is (RSSI).
        // Source: N/A
        public decimal WifiRSSI { get; set; }

        // Shows which load is currently active.
        // Source: N/A
        public LoadActive LoadActive { get; set; }

        // Reports what state the auto vs manual mode is currently in (this is shown as an enum)
        // Source: N/A
        public AutoLoadControlState AutoLoadControlState { get; set; }

        // List of schedules currently resolving ON
        public List<string> ActiveSchedules { get; set; }
    }
}
