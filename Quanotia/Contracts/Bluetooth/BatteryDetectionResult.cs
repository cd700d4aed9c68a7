/*
 * Immutable result of a battery detection that pairs a configuration state with desired, reported
 * and currently reporting battery counts and manufacturers, plus a total capacity, all set once by
 * the constructor.
 */
namespace Quanotia.Contracts.Bluetooth
{
    public class BatteryDetectionResult
    {
        /// <summary>
        /// Arguments are stored as given, with no check that the counts are non-negative or that
        /// the desired and reported values agree.
        /// </summary>
        public BatteryDetectionResult(
            SettingConfigurationState state,
            int desiredNumberOfBatteries,
            Quanotia.Contracts.DeviceSettings.Manufacturer desiredManufacturerHintEnum,
            int reportedNumberOfBatteries,
            Quanotia.Contracts.DeviceSettings.Manufacturer reportedManufacturerHintEnum,
            int numberCurrentlyReporting,
            Quanotia.Contracts.DeviceSettings.Manufacturer currentReportedManufacturer,
            Quanotia.Units.Capacity totalCapcity
        ) {
            State = state;
            DesiredNumberOfBatteries = desiredNumberOfBatteries;
            DesiredManufacturerHintEnum = desiredManufacturerHintEnum;
            ReportedNumberOfBatteries = reportedNumberOfBatteries;
            ReportedManufacturerHintEnum = reportedManufacturerHintEnum;
            NumberCurrentlyReporting = numberCurrentlyReporting;
            CurrentReportedManufacturer = currentReportedManufacturer;
            TotalCapcity = totalCapcity;
        }

        public SettingConfigurationState State { get; }
        public int DesiredNumberOfBatteries { get; }
        /// <summary>
        /// Typed as Manufacturer despite the HintEnum name, so a
        /// BatteryDetectionManufacturerHintEnum can be converted with ToManufacturer.
        /// </summary>
        public Quanotia.Contracts.DeviceSettings.Manufacturer DesiredManufacturerHintEnum { get; }
        public int ReportedNumberOfBatteries { get; }
        public Quanotia.Contracts.DeviceSettings.Manufacturer ReportedManufacturerHintEnum { get; }
        /// <summary>
        /// Kept separate from ReportedNumberOfBatteries, and nothing here ties the two counts
        /// together.
        /// </summary>
        public int NumberCurrentlyReporting { get; }
        public Quanotia.Contracts.DeviceSettings.Manufacturer CurrentReportedManufacturer { get; }
        public Quanotia.Units.Capacity TotalCapcity { get; }
    }
}
