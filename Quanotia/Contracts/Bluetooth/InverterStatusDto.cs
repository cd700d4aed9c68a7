/*
 * Immutable pairing of desired and reported inverter mode and power, alongside the work mode,
 * error mode, grid mode and battery work mode. Every value is nullable, so an unknown reading
 * stays null instead of taking a default enum or zero power.
 */
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Contracts.Bluetooth
{
    public class InverterStatusDto
    {
        public InverterStatusDto(InverterModeValue? desiredInverterMode, Watt? desiredInverterPower, InverterModeValue? reportedInverterMode, Watt? reportedInverterPower, InverterWorkMode? inverterWorkMode, InverterErrorMode? errorMessage, GridMode? gridMode, BattMode? batteryWorkMode)
        {
            DesiredInverterMode = desiredInverterMode;
            DesiredInverterPower = desiredInverterPower;
            ReportedInverterMode = reportedInverterMode;
            ReportedInverterPower = reportedInverterPower;
            InverterWorkMode = inverterWorkMode;
            ErrorMessage = errorMessage;
            GridMode = gridMode;
            BatteryWorkMode = batteryWorkMode;
        }

        public InverterModeValue? DesiredInverterMode { get; }
        public Watt? DesiredInverterPower { get; }
        public InverterModeValue? ReportedInverterMode { get; }
        public Watt? ReportedInverterPower { get; }
        public InverterWorkMode? InverterWorkMode { get; }
        /// <summary>
        /// Despite its name, ErrorMessage holds an InverterErrorMode value, not text.
        /// </summary>
        public InverterErrorMode? ErrorMessage { get; }
        public GridMode? GridMode { get; }
        public BattMode? BatteryWorkMode { get; }
    }
}
