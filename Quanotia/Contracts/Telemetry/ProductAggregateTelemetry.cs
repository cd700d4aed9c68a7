/*
 * Carries a product's daily aggregates: peak power readings, each paired with the UTC time it
 * occurred, energy totals for today, a log message, and a list of per-battery peaks held as
 * ProductBatteryAggregateTelemetry. Every measured value is nullable, so an absent reading stays
 * null rather than becoming zero. Instances are normally filled in one step through the long
 * constructor, or created empty through NoSerialNumber.
 */
using Quanotia.Public;
using Quanotia.Units;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    public class ProductAggregateTelemetry
    {
        /// <summary>
        /// Arguments are positional and many share the type Watt?, DateTime? or WattHour?, so
        /// swapping two of them still compiles. The battery list, logMessage, ETotalLoad and the
        /// battery charge and discharge totals come after the other energy totals, unlike the
        /// property order below.
        /// </summary>
        public ProductAggregateTelemetry(Watt? aCLoadDayMaxP, DateTime? aCLoadDayMaxPTimestampUtc, Watt? backupLoadDayMaxP, DateTime? backupLoadDayMaxPTimestampUtc, Watt? gridDayMaxInputP, DateTime? gridDayMaxInputPTimestampUtc, Watt? gridDayMaxOuputP, DateTime? gridDayMaxOuputPTimestampUtc, Watt? batteryMeasurementsDayMaxInputP, DateTime? batteryMeasurementsDayMaxInputPTimestampUtc, Watt? batteryMeasurementsDayMaxOutputP, DateTime? batteryMeasurementsDayMaxOutputPTimestampUtc, WattHour? eTotalSellForToday, WattHour? eTotalBuyForToday, WattHour? eTotalLoadForToday, WattHour? ePvTotalForToday, WattHour? eGridTotalForToday, List<ProductBatteryAggregateTelemetry> battery, string logMessage, WattHour? eTotalLoad, WattHour? eTotalBatteryChargeForToday, WattHour? eTotalBatteryDischargeForToday)
        {
            ACLoadDayMaxP = aCLoadDayMaxP;
            ACLoadDayMaxPTimestampUtc = aCLoadDayMaxPTimestampUtc;
            BackupLoadDayMaxP = backupLoadDayMaxP;
            BackupLoadDayMaxPTimestampUtc = backupLoadDayMaxPTimestampUtc;
            GridDayMaxInputP = gridDayMaxInputP;
            GridDayMaxInputPTimestampUtc = gridDayMaxInputPTimestampUtc;
            GridDayMaxOuputP = gridDayMaxOuputP;
            GridDayMaxOuputPTimestampUtc = gridDayMaxOuputPTimestampUtc;
            BatteryMeasurementsDayMaxInputP = batteryMeasurementsDayMaxInputP;
            BatteryMeasurementsDayMaxInputPTimestampUtc = batteryMeasurementsDayMaxInputPTimestampUtc;
            BatteryMeasurementsDayMaxOutputP = batteryMeasurementsDayMaxOutputP;
            BatteryMeasurementsDayMaxOutputPTimestampUtc = batteryMeasurementsDayMaxOutputPTimestampUtc;
            ETotalSellForToday = eTotalSellForToday;
            ETotalBuyForToday = eTotalBuyForToday;
            ETotalLoadForToday = eTotalLoadForToday;
            EPvTotalForToday = ePvTotalForToday;
            EGridTotalForToday = eGridTotalForToday;
            // The caller's list reference is stored as is, so later changes to that list show
            // through Battery; a null list is also accepted.
            Battery = battery;
            LogMessage = logMessage;
            ETotalLoad = eTotalLoad;
            ETotalBatteryChargeForToday = eTotalBatteryChargeForToday;
            ETotalBatteryDischargeForToday = eTotalBatteryDischargeForToday;
        }
        /// <summary>
        /// Leaves every property at its default: each nullable value is null, and Battery and
        /// LogMessage are null too.
        /// </summary>
        internal ProductAggregateTelemetry() { }
        /// <summary>
        /// Being expression-bodied, each read builds a new empty instance, so callers never share
        /// one mutable object.
        /// </summary>
        public static ProductAggregateTelemetry NoSerialNumber => new ProductAggregateTelemetry();
        public Watt? ACLoadDayMaxP { get; private set; }
        public DateTime? ACLoadDayMaxPTimestampUtc { get; private set; }
        public Watt? BackupLoadDayMaxP { get; private set; }
        public DateTime? BackupLoadDayMaxPTimestampUtc { get; private set; }
        public Watt? GridDayMaxInputP { get; private set; }
        public DateTime? GridDayMaxInputPTimestampUtc { get; private set; }
        public Watt? GridDayMaxOuputP { get; private set; }
        /// <summary>
        /// Unlike the neighbouring properties, the four battery peak values have public setters and
        /// can be overwritten after construction.
        /// </summary>
        public Watt? BatteryMeasurementsDayMaxInputP { get; set; }
        public DateTime? BatteryMeasurementsDayMaxInputPTimestampUtc { get; set; }
        public Watt? BatteryMeasurementsDayMaxOutputP { get; set; }
        public DateTime? BatteryMeasurementsDayMaxOutputPTimestampUtc { get; set; }



        public DateTime? GridDayMaxOuputPTimestampLocal { get; private set; }
        public DateTime? GridDayMaxOuputPTimestampUtc { get; private set; }
        public WattHour? ETotalSellForToday { get; private set; }
        public WattHour? ETotalBuyForToday { get; private set; }
        public WattHour? ETotalLoadForToday { get; private set; }
        public WattHour? EPvTotalForToday { get; private set; }
        public WattHour? EGridTotalForToday { get; private set; }
        public WattHour? ETotalBatteryChargeForToday { get; private set; }
        public WattHour? ETotalBatteryDischargeForToday { get; private set; }
        public List<ProductBatteryAggregateTelemetry> Battery { get; private set; }
        public string LogMessage { get; private set; }
        public WattHour? ETotalLoad { get; private set; }
    }
    /// <summary>
    /// Daily peak input and output power for a single battery, each with its UTC timestamp,
    /// identified by Index within the product's Battery list.
    /// </summary>
    public class ProductBatteryAggregateTelemetry
    {
        /// <summary>
        /// Takes output before input, the reverse of the product-level constructor, which takes
        /// input before output; check argument positions when calling.
        /// </summary>
        public ProductBatteryAggregateTelemetry(int index, Watt? dayMaxOutputP, DateTime? dayMaxOutputPTimestampUtc, Watt? dayMaxInputP, DateTime? dayMaxInputPTimestampUtc, Volt? highestMinCellVoltageWhileIdle)
        {
            Index = index;
            DayMaxOutputP = dayMaxOutputP;
            DayMaxOutputPTimestampUtc = dayMaxOutputPTimestampUtc;
            DayMaxInputP = dayMaxInputP;
            DayMaxInputPTimestampUtc = dayMaxInputPTimestampUtc;
            HighestMinCellVoltageWhileIdle = highestMinCellVoltageWhileIdle;
        }
        /// <summary>
        /// Only Index has a public setter, so it can be renumbered after construction while the
        /// measured values stay fixed.
        /// </summary>
        public int Index { get; set; }
        public Watt? DayMaxOutputP { get; private set; }
        public DateTime? DayMaxOutputPTimestampUtc { get; private set; }
        public Watt? DayMaxInputP { get; private set; }
        public DateTime? DayMaxInputPTimestampUtc { get; private set; }
        public Volt? HighestMinCellVoltageWhileIdle { get; private set; }
    }
}
