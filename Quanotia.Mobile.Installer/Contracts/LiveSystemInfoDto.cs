/*
 * Whole-system snapshot of solar, grid, load and battery power, grid and battery status, and
 * battery state of charge, all mutable after construction.
 */
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Mobile.Installer.Contracts
{
    public class LiveSystemInfoDto : LiveInfoDto
    {
        public LiveSystemInfoDto(Instant timeSent, Watt solarPowerW, Watt gridPowerW, Watt loadPowerW, Watt batteryPowerW, string gridStatus, string batteryStatus, decimal batterySoC0to1) : base(timeSent)
        {
            SolarPowerW = solarPowerW;
            GridPowerW = gridPowerW;
            LoadPowerW = loadPowerW;
            BatteryPowerW = batteryPowerW;
            // Stored exactly as passed, with no scaling or range check.
            BatterySoC0to1 = batterySoC0to1;
            GridStatus = gridStatus;
            BatteryStatus = batteryStatus;
        }

        public Watt SolarPowerW { get; set; }
        public Watt GridPowerW { get; set; }
        public string GridStatus { get; set; }
        public Watt LoadPowerW { get; set; }
        /// <summary>
        /// Any sign convention comes from the caller; this class does no conversion.
        /// </summary>
        public Watt BatteryPowerW { get; set; }
        public decimal BatterySoC0to1 { get; set; }
        public string BatteryStatus { get; set; }
    }
}
