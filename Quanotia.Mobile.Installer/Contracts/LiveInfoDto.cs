/*
 * Base for live readings: holds the time each reading was sent and shared idle thresholds.
 */
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Mobile.Installer.Contracts
{
    public class LiveInfoDto
    {
        public LiveInfoDto(Instant timeSent)
        {
            TimeSent = timeSent;
        }

        /// <summary>
        /// Both thresholds are 100 W and shared by all instances.
        /// </summary>
        public static readonly Watt IdleGridThreshold = 100*Watt.Unit;
        
        public static readonly Watt IdleBatteryThreshold = 100 * Watt.Unit;

        public Instant TimeSent { get; set; }

    }
}
