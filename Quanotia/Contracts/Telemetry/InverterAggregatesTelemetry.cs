/*
 * Carries an inverter's daily peaks: AC load, backup load, grid input, grid output, battery input
 * and battery output power. Each is paired with a timestamp whose name marks it as UTC, though the
 * DateTime Kind is never checked. A last value holds the highest minimum cell voltage seen while
 * the battery was idle. Every value is nullable and defaults to null, so a sender fills only what
 * it measured. With no parameterless constructor, Json.NET calls this one, matching JSON names to
 * parameter names.
 */
using System;
using Newtonsoft.Json;
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry
{
    public class InverterAggregatesTelemetry
    {
        /// <summary>
        /// Named arguments let a caller set one pair alone, such as gridDayMaxInputP and
        /// gridDayMaxInputPTimestampUtc, leaving the other eleven values null. Parameter names
        /// differ from property names only in the case of the first letter. Json.NET matches them
        /// without regard to case, so renaming either side breaks deserialization.
        /// </summary>
        public InverterAggregatesTelemetry(Watt? aCLoadDayMaxP = default,
            DateTime? aCLoadDayMaxPTimeStampUtc = default,
            Watt? backupLoadDayMaxP = default,
            DateTime? backupLoadDayMaxPTimeStampUtc = default,
            Watt? gridDayMaxInputP = default,
            DateTime? gridDayMaxInputPTimestampUtc = default,
            Watt? gridDayMaxOuputP = default,
            DateTime? gridDayMaxOuputPTimestampUtc = default,
            Watt? batteryMeasurementsDayMaxInputP = default,
            DateTime? batteryMeasurementsDayMaxInputPTimestampUtc = default,
            Watt? batteryMeasurementsDayMaxOutputP = default,
            DateTime? batteryMeasurementsDayMaxOutputPTimestampUtc = default,
            Volt? batteryMeasurementsHighestMinCellVoltageWhileIdle = default)
        {
            ACLoadDayMaxP = aCLoadDayMaxP;
            ACLoadDayMaxPTimeStampUtc = aCLoadDayMaxPTimeStampUtc;
            BackupLoadDayMaxP = backupLoadDayMaxP;
            BackupLoadDayMaxPTimeStampUtc = backupLoadDayMaxPTimeStampUtc;
            GridDayMaxInputP = gridDayMaxInputP;
            GridDayMaxInputPTimestampUtc = gridDayMaxInputPTimestampUtc;
            GridDayMaxOuputP = gridDayMaxOuputP;
            GridDayMaxOuputPTimestampUtc = gridDayMaxOuputPTimestampUtc;
            BatteryMeasurementsDayMaxInputP = batteryMeasurementsDayMaxInputP;
            BatteryMeasurementsDayMaxInputPTimestampUtc = batteryMeasurementsDayMaxInputPTimestampUtc;
            BatteryMeasurementsDayMaxOutputP = batteryMeasurementsDayMaxOutputP;
            BatteryMeasurementsDayMaxOutputPTimestampUtc = batteryMeasurementsDayMaxOutputPTimestampUtc;
            BatteryMeasurementsHighestMinCellVoltageWhileIdle = batteryMeasurementsHighestMinCellVoltageWhileIdle;
        }

        [JsonProperty]
        public Watt? ACLoadDayMaxP { get; private set; }
        [JsonProperty]
        public DateTime? ACLoadDayMaxPTimeStampUtc { get; private set; }
        [JsonProperty]
        public Watt? BackupLoadDayMaxP { get; private set; }
        [JsonProperty]
        public DateTime? BackupLoadDayMaxPTimeStampUtc { get; private set; }
        [JsonProperty]
        public Watt? GridDayMaxInputP { get; private set; }
        [JsonProperty]
        public DateTime? GridDayMaxInputPTimestampUtc { get; private set; }
        [JsonProperty]
        public Watt? GridDayMaxOuputP { get; private set; }
        [JsonProperty]
        public DateTime? GridDayMaxOuputPTimestampUtc { get; private set; }
        [JsonProperty]
        public Watt? BatteryMeasurementsDayMaxInputP { get; private set; }
        [JsonProperty]
        public DateTime? BatteryMeasurementsDayMaxInputPTimestampUtc { get; private set; }

        [JsonProperty]
        public Watt? BatteryMeasurementsDayMaxOutputP { get; private set; }
        [JsonProperty]
        public DateTime? BatteryMeasurementsDayMaxOutputPTimestampUtc { get; private set; }
        /// <summary>
        /// The only voltage in the record, and the only value with no paired timestamp.
        /// </summary>
        [JsonProperty]
        public Volt? BatteryMeasurementsHighestMinCellVoltageWhileIdle { get; private set; }
    }
}
