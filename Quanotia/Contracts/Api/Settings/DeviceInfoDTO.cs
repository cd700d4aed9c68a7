using NodaTime;
using Quanotia.Contracts.Telemetry.SystemStatus;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// Device identity, connectivity, battery and version details returned by the settings API.
    /// </summary>
    public class DeviceInfoDTO
    {
        /// <summary>
        /// Device serial number
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Edge ID
        /// </summary>
        public string EdgeId { get; set; }

        /// <summary>
        /// Malaki device ID
        /// </summary>
        public string RossDeviceId { get; set; }

        public Instant? RossDeviceLastActivity { get; set; }

        /// <summary>
        /// Watchdog device ID
        /// </summary>
        public string WatchdogDeviceId { get; set; }

        public Instant? WatchdogDeviceLastActivity { get; set; }

        /// <summary>
        /// Indicates whether the watchdog is online and connected to Ross
        /// </summary>
        public bool IsWatchdogConnected { get; set; }

        /// <summary>
        /// Watchdog/Ross OS version
        /// </summary>
        public string OSVersion { get; set; }

        /// <summary>
        /// Watchdog/Ross firmware version
        /// </summary>
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// Reported manufacturer name of system battery 
        /// </summary>
        public string BatteryManufacturer { get; set; }

        /// <summary>
        /// Reported model name of system battery 
        /// </summary>
        public string BatteryModel { get; set; }

        /// <summary>
        /// Count of battery
        /// </summary>
        public int BatteryCount { get; set; }

        /// <summary>
        /// Battery status
        /// </summary>
        public string BatteryStatus { get; set; }

        public int RelayCount { get; set; }

        /// <summary>
        /// Number of active schedules
        /// </summary>
        public int ScheduleCount { get; set; }

        /// <summary>
        /// Device System Status, true = device online 
        /// </summary>
        public bool IsOnlineSystemStatus { get; set; }

        /// <summary>
        /// Error message in case unable to get device info
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// System error telemetry
        /// </summary>
        public List<Error> SystemStatusErrors { get; set; }

        /// <summary>
        /// Both version sets start non-null, so HasPendingChanges and HasLegacyRoss can call into
        /// them without a null check. Assigning null to either makes those members throw.
        /// </summary>
        public DeviceVersionInfoDTO Reported { get; set; } = new DeviceVersionInfoDTO();

        public DeviceVersionInfoDTO Desired { get; set; } = new DeviceVersionInfoDTO();

        /// <summary>
        /// True whenever the desired versions differ from the reported ones. Equality ignores case,
        /// so "1.2.A" and "1.2.a" count as the same.
        /// </summary>
        public bool HasPendingChanges => !Reported.Equals(Desired);

        /// <summary>
        /// An empty ID counts as no watchdog, the same as null.
        /// </summary>
        public bool HasWatchdog => !string.IsNullOrEmpty(WatchdogDeviceId);

        /// <summary>
        /// Return whether Malaki has legacy Ross
        /// </summary>
        public bool HasLegacyRoss => Reported.ParseRossVersion().Major == 1;

        public string CloudPlatformName { get; set; }
    }
}
