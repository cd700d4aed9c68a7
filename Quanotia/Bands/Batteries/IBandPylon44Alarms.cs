using Quanotia.Contracts.Batteries.PylonLV;

namespace Quanotia.Bands.Batteries
{
    /// <summary>
    /// PackIndexUnadjusted is one-based; subtract one before comparing with a zero-based PackIndex.
    /// </summary>
    public interface IBandPylon44Alarms : IBand
    {
        /// <summary>
        /// Pack Status
        /// </summary>
        PylonInfoFlagState Status { get; }

        /// <summary>
        /// The physical pack index, NOT adjusted to 0 index.
        /// </summary>
        byte PackIndexUnadjusted { get; }

        /// <summary>
        /// How many cell voltages.
        /// </summary>
        byte CellCount { get; }

        /// <summary>
        /// How many cell temperature readings.
        /// </summary>
        byte TempSensorCount { get; }

        /// <summary>
        /// The charge current status.
        /// </summary>
        PylonAlarmState ChargeCurrentStatus { get; }

        /// <summary>
        /// The pack voltage status.
        /// </summary>
        PylonAlarmState PackVoltageStatus { get; }

        /// <summary>
        /// The charge current status.
        /// </summary>
        PylonAlarmState DischargeCurrentStatus { get; }

        /// <summary>
        /// Status 1, unknown/unmapped meaning
        /// </summary>
        PylonPackStatus1 Status1 { get; }

        /// <summary>
        /// Status 2, unknown/unmapped meaning
        /// </summary>
        PylonPackStatus2 Status2 { get; }

        /// <summary>
        /// Status 3, unknown/unmapped meaning
        /// </summary>
        PylonPackStatus3 Status3 { get; }

        /// <summary>
        /// Status 4, unknown/unmapped meaning
        /// </summary>
        PylonPackStatus4 Status4 { get; }

        /// <summary>
        /// Status 5, unknown/unmapped meaning
        /// </summary>
        PylonPackStatus5 Status5 { get; }

        /// <summary>
        /// Cell voltage status for each cell in the pack.
        /// </summary>
        PylonAlarmState[] CellVoltageStatuses { get; }

        /// <summary>
        /// Cell temperature status for each temperature sensor in the pack.
        /// </summary>
        PylonAlarmState[] TempSensorStatuses { get; }
    }
}
