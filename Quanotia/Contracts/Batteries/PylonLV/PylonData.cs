/*
 * Models parsed Pylon battery messages: every class derives from PylonDto, which keeps the source
 * message text in RawMessage alongside the decoded fields. Subclasses cover alarms, management
 * limits, running data, manufacturer and system parameters, each filled once in its constructor
 * and exposed through private setters. Sequence arguments are copied into arrays, with null turned
 * into an empty array, so readers can index them without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Contracts.Batteries.PylonLV
{
    using Quanotia.Units;

    /// <summary>
    /// Base for every Pylon message DTO; RawMessage is fixed at construction and is not checked, so
    /// it may be null.
    /// </summary>
    public class PylonDto
    {
        public PylonDto(string rawMessage)
        {
            RawMessage = rawMessage;
        }

        public string RawMessage { get; }
    }

    /// <summary>
    /// Alarm states for one pack, identified by PackIndex: a list each for cell voltages and
    /// temperature sensors, single states for charge current, pack voltage and discharge current,
    /// plus five status values.
    /// </summary>
    public class PylonAlarmsDto: PylonDto
    {
        public PylonAlarmsDto(string rawMessage, int packIndex, IEnumerable<PylonAlarmState> cellVoltageState, IEnumerable<PylonAlarmState> tempSensorState, PylonAlarmState chargeCurrentState, PylonAlarmState packVoltageState, PylonAlarmState dischargeCurrentState, PylonPackStatus1 status1, PylonPackStatus2 status2, PylonPackStatus3 status3, PylonPackStatus4 status4, PylonPackStatus5 status5)
            : base(rawMessage)
        {
            PackIndex = packIndex;

            // ToArray copies the input, so later changes to the caller's collection do not reach
            // this object; a null sequence becomes an empty array, so null gives
            // CellVoltageState.Count 0 rather than a null property.
            CellVoltageState = cellVoltageState?.ToArray() ?? Array.Empty<PylonAlarmState>();
            TempSensorState = tempSensorState?.ToArray() ?? Array.Empty<PylonAlarmState>();
            ChargeCurrentState = chargeCurrentState;
            PackVoltageState = packVoltageState;
            DischargeCurrentState = dischargeCurrentState;
            Status1 = status1;
            Status2 = status2;
            Status3 = status3;
            Status4 = status4;
            Status5 = status5;
        }

        public int PackIndex { get; private set; }
        /// <summary>
        /// Typed as IReadOnlyList, so callers get Count and indexing but cannot add or set items
        /// through this interface.
        /// </summary>
        public IReadOnlyList<PylonAlarmState> CellVoltageState { get; private set; }
        public IReadOnlyList<PylonAlarmState> TempSensorState { get; private set; }
        public PylonAlarmState ChargeCurrentState { get; private set; }
        public PylonAlarmState PackVoltageState { get; private set; }
        public PylonAlarmState DischargeCurrentState { get; private set; }
        public PylonPackStatus1 Status1 { get; private set; }
        public PylonPackStatus2 Status2 { get; private set; }
        public PylonPackStatus3 Status3 { get; private set; }
        public PylonPackStatus4 Status4 { get; private set; }
        public PylonPackStatus5 Status5 { get; private set; }
    }

    /// <summary>
    /// Charge and discharge voltage and current limits and a charge status for one pack; all are
    /// non-nullable unit values, so every limit must be supplied.
    /// </summary>
    public class PylonManagementInfoDto : PylonDto
    {
        public PylonManagementInfoDto(string rawMessage, int packIndex, Volt chargeVoltLimit, Volt dischargeVoltLimit, Ampere chargeCurrentLimit, Ampere dischargeCurrentLimit, PylonChargeStatus chargeStatus) : base(rawMessage)
        {
            PackIndex = packIndex;
            ChargeVoltLimit = chargeVoltLimit;
            DischargeVoltLimit = dischargeVoltLimit;
            ChargeCurrentLimit = chargeCurrentLimit;
            DischargeCurrentLimit = dischargeCurrentLimit;
            ChargeStatus = chargeStatus;
        }

        public int PackIndex { get; private set; }
        public Volt ChargeVoltLimit { get; private set; }
        public Volt DischargeVoltLimit { get; private set; }
        public Ampere ChargeCurrentLimit { get; private set; }
        public Ampere DischargeCurrentLimit { get; private set; }
        public PylonChargeStatus ChargeStatus { get; private set; }
    }

    /// <summary>
    /// Running readings for one pack: per-cell voltages, temperature readings, pack current and
    /// voltage, the two capacities and a cycle count.
    /// </summary>
    public class PylonDataDto : PylonDto
    {
        public PylonDataDto(string rawMessage, int packIndex, IEnumerable<Volt> cellVoltages, IEnumerable<Kelvin> tempReadings, Ampere packCurrent, Volt packVoltage, Capacity packRemains, PylonUserDefined userDefined, Capacity packTotal, ushort packCycle) : base(rawMessage)
        {
            PackIndex = packIndex;
            // Same copy rule as the alarm lists: a null cellVoltages or tempReadings gives an
            // empty array, and the array lengths are not checked against each other or against any
            // cell count.
            CellVoltages = cellVoltages?.ToArray() ?? Array.Empty<Volt>();
            TempReadings = tempReadings?.ToArray() ?? Array.Empty<Kelvin>();
            PackCurrent = packCurrent;
            PackVoltage = packVoltage;
            PackRemains = packRemains;
            UserDefined = userDefined;
            PackTotal = packTotal;
            PackCycle = packCycle;
        }

        public int PackIndex { get; private set; }
        public IReadOnlyList<Volt> CellVoltages { get; private set; }
        public IReadOnlyList<Kelvin> TempReadings { get; private set; }
        public Ampere PackCurrent { get; private set; }
        public Volt PackVoltage { get; private set; }
        
        /// <summary>Gets the Ah capacity remaining in the battery. This is a calculated value which increases when charging and decreases when discharging.</summary>
        public Capacity PackRemains { get; private set; }
        public PylonUserDefined UserDefined { get; private set; }
        /// <summary>The total Ah capacity of the battery as shipped.</summary>
        public Capacity PackTotal { get; private set; }
        /// <summary>
        /// Stored as ushort, so the cycle count ranges from 0 to 65535.
        /// </summary>
        public ushort PackCycle { get; private set; }
    }

    /// <summary>
    /// Device name, manufacturer and version of the battery; the version parts are bytes, so each
    /// ranges from 0 to 255.
    /// </summary>
    public class PylonManufacturerDto : PylonDto
    {
        public PylonManufacturerDto(string rawMessage, string deviceName, string manufacturer, byte versionMajor, byte versionMinor) : base(rawMessage)
        {
            DeviceName = deviceName;
            Manufacturer = manufacturer;
            VersionMajor = versionMajor;
            VersionMinor = versionMinor;
        }

        public string DeviceName { get; private set; }
        public string Manufacturer { get; private set; }
        public byte VersionMajor { get; private set; }
        public byte VersionMinor { get; private set; }
    }

    /// <summary>
    /// Limits from the system parameter message: cell voltages, charge and discharge temperature
    /// bounds in Kelvin, current limits and total voltage bounds, together with an info flag.
    /// </summary>
    public class PylonSystemParameterDto : PylonDto
    {
        public PylonSystemParameterDto(string rawMessage, PylonInfoFlagState infoFlag, Volt unitCellVoltage, Volt unitCellLowVolt, Volt unitCellUnderVolt, Kelvin chargeUpperLimitTemp, Kelvin chargeLowerLimitTemp, Ampere chargeUpperLimitCurrent, Volt upperLimitVoltTotal, Volt lowerLimitVoltTotal, Volt underVoltOfTotal, Kelvin dischargeUpperLimitTemp, Kelvin dischargeLowerLimitTemp, Ampere dischargeUpperLimitCurrent) : base(rawMessage)
        {
            InfoFlag = infoFlag;
            UnitCellVoltage = unitCellVoltage;
            UnitCellLowVolt = unitCellLowVolt;
            UnitCellUnderVolt = unitCellUnderVolt;
            ChargeUpperLimitTemp = chargeUpperLimitTemp;
            ChargeUpperLimitCurrent = chargeUpperLimitCurrent;
            ChargeLowerLimitTemp = chargeLowerLimitTemp;
            ChargeUpperLimitCurrent = chargeUpperLimitCurrent;
            UpperLimitVoltTotal = upperLimitVoltTotal;
            LowerLimitVoltTotal = lowerLimitVoltTotal;
            UnderVoltOfTotal = underVoltOfTotal;
            DischargeUpperLimitTemp = dischargeUpperLimitTemp;
            DischargeLowerLimitTemp = dischargeLowerLimitTemp;
            DischargeUpperLimitCurrent = dischargeUpperLimitCurrent;
        }

        public PylonInfoFlagState InfoFlag { get; private set; }
        public Volt UnitCellVoltage { get; private set; }
        public Volt UnitCellLowVolt { get; private set; }
        public Volt UnitCellUnderVolt { get; private set; }
        public Kelvin ChargeUpperLimitTemp { get; private set; }
        public Kelvin ChargeLowerLimitTemp { get; private set; }
        public Ampere ChargeUpperLimitCurrent { get; private set; }
        public Volt UpperLimitVoltTotal { get; private set; }
        public Volt LowerLimitVoltTotal { get; private set; }
        public Volt UnderVoltOfTotal { get; private set; }
        public Kelvin DischargeUpperLimitTemp { get; private set; }
        public Kelvin DischargeLowerLimitTemp { get; private set; }
        public Ampere DischargeUpperLimitCurrent { get; private set; }
    }
}
