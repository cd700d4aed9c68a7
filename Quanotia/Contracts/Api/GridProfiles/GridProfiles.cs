/*
 * Grid-profile data carriers written under the nullable reference context. Each constructor copies
 * its arguments straight into properties with no validation. Nullable value types such as bool?,
 * Volt?, Frequency?, decimal? and int? let every setting be absent instead of defaulting to false
 * or zero. GridProfileSettingsDto holds the same eight setting groups as GridProfileValuesDto,
 * plus serial number, installer, site, inverter and region details. GetGridInformationReport
 * stands apart from the groups and gathers setting keys that were unknown, null or bad, in lists
 * that start empty and are never null.
 */
#nullable enable
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.GridProfiles
{
    /// <summary>
    /// Carries only the eight setting groups, in the same order as the tail of
    /// GridProfileSettingsDto's constructor. References are stored as given; the nullable context
    /// is compile-time only, so a null argument gives the caller a warning but no runtime error.
    /// </summary>
    public class GridProfileValuesDto
    {
        public GridProfileValuesDto(
            GridProtectionDto gridProtection,
            PowerRateLimitDto powerRateLimit,
            FrequencyResponseLimitsDto frequencyResponseLimits,
            VoltageDisturbanceBandWithstand voltageDisturbanceBandWithstand,
            VoltVarResponseDto voltVarResponse,
            VoltWattResponseDto voltWattResponse,
            FixedPowerFactorModeDto fixedPowerFactorMode,
            ReactivePowerModeDto reactivePowerMode)
        {
            GridProtection = gridProtection;
            PowerRateLimit = powerRateLimit;
            FrequencyResponseLimits = frequencyResponseLimits;
            VoltageDisturbanceBandWithstand = voltageDisturbanceBandWithstand;
            VoltVarResponse = voltVarResponse;
            VoltWattResponse = voltWattResponse;
            FixedPowerFactorMode = fixedPowerFactorMode;
            ReactivePowerMode = reactivePowerMode;
        }
        public GridProtectionDto GridProtection { get; }
        public PowerRateLimitDto PowerRateLimit { get; }
        public FrequencyResponseLimitsDto FrequencyResponseLimits { get; }
        public VoltageDisturbanceBandWithstand VoltageDisturbanceBandWithstand { get; }
        public VoltVarResponseDto VoltVarResponse { get; }
        public VoltWattResponseDto VoltWattResponse { get; }
        public FixedPowerFactorModeDto FixedPowerFactorMode { get; }
        public ReactivePowerModeDto ReactivePowerMode { get; }
    }

    /// <summary>
    /// Takes the identifying details first, then the same eight setting groups as
    /// GridProfileValuesDto in the same order. Adding a group to one class does not add it to the
    /// other, and nothing here converts between the two types.
    /// </summary>
    public class GridProfileSettingsDto
    {
        public GridProfileSettingsDto(string serialNumber, InstallerDetailDto installerDetail, SiteInformationDto siteInformation, InverterInformationDto inverterInformation, string region, GridProtectionDto gridProtection, PowerRateLimitDto powerRateLimit, FrequencyResponseLimitsDto frequencyResponseLimits, VoltageDisturbanceBandWithstand voltageDisturbanceBandWithstand, VoltVarResponseDto voltVarResponse, VoltWattResponseDto voltWattResponse, FixedPowerFactorModeDto fixedPowerFactorMode, ReactivePowerModeDto reactivePowerMode)
        {
            SerialNumber = serialNumber;
            InstallerDetail = installerDetail;
            SiteInformation = siteInformation;
            InverterInformation = inverterInformation;
            // Region is a plain string with no check against any set of known values.
            Region = region;
            GridProtection = gridProtection;
            PowerRateLimit = powerRateLimit;
            FrequencyResponseLimits = frequencyResponseLimits;
            VoltageDisturbanceBandWithstand = voltageDisturbanceBandWithstand;
            VoltVarResponse = voltVarResponse;
            VoltWattResponse = voltWattResponse;
            FixedPowerFactorMode = fixedPowerFactorMode;
            ReactivePowerMode = reactivePowerMode;
        }
        public string SerialNumber { get; }
        public InstallerDetailDto InstallerDetail { get; }
        public SiteInformationDto SiteInformation { get; }
        public InverterInformationDto InverterInformation { get; }
        public string Region { get; }
        public GridProtectionDto GridProtection { get; }
        public PowerRateLimitDto PowerRateLimit { get; }
        public FrequencyResponseLimitsDto FrequencyResponseLimits { get; }
        public VoltageDisturbanceBandWithstand VoltageDisturbanceBandWithstand { get; }
        public VoltVarResponseDto VoltVarResponse { get; }
        public VoltWattResponseDto VoltWattResponse { get; }
        public FixedPowerFactorModeDto FixedPowerFactorMode { get; }
        public ReactivePowerModeDto ReactivePowerMode { get; }
    }

    public class GridProtectionDto
    {
        /// <summary>
        /// Each protection stage pairs a limit with its trip delay: two stages each for
        /// undervoltage and overvoltage in Volt?, two each for underfrequency and overfrequency in
        /// Frequency?, plus a sustained-operation overvoltage limit and a reconnect time. Every
        /// value is nullable, so an absent setting stays null rather than reading as zero. The
        /// constructor neither compares stages with each other nor range-checks the delays.
        /// </summary>
        public GridProtectionDto(
            bool? enabled, 
            Volt? sustainedOperationOvervoltageLimit, 
            Volt? undervoltage1Limit, 
            decimal? undervoltage1TripDelayTime, 
            Volt? undervoltage2Limit, 
            decimal? undervoltage2TripDelayTime, 
            Volt? overvoltage1Limit, 
            decimal? overvoltage1TripDelayTime, 
            Volt? overvoltage2Limit, 
            decimal? overvoltage2TripDelayTime, 
            Frequency? underfrequency1Limit, 
            decimal? underfrequency1TripDelayTime, 
            Frequency? underfrequency2Limit, 
            decimal? underfrequency2TripDelayTime, 
            Frequency? overfrequency1Limit, 
            decimal? overfrequency1TripDelayTime, 
            Frequency? overfrequency2Limit, 
            decimal? overfrequency2TripDelayTime, 
            int? reconnectTime)
        {
            // Enabled is tri-state, so null can be told apart from an explicit false; every
            // Enabled flag in this file is a bool? in the same way.
            Enabled = enabled;
            SustainedOperationOvervoltageLimit = sustainedOperationOvervoltageLimit;
            Undervoltage1Limit = undervoltage1Limit;
            Undervoltage1TripDelayTime = undervoltage1TripDelayTime;
            Undervoltage2Limit = undervoltage2Limit;
            Undervoltage2TripDelayTime = undervoltage2TripDelayTime;
            Overvoltage1Limit = overvoltage1Limit;
            Overvoltage1TripDelayTime = overvoltage1TripDelayTime;
            Overvoltage2Limit = overvoltage2Limit;
            Overvoltage2TripDelayTime = overvoltage2TripDelayTime;
            Underfrequency1Limit = underfrequency1Limit;
            Underfrequency1TripDelayTime = underfrequency1TripDelayTime;
            Underfrequency2Limit = underfrequency2Limit;
            Underfrequency2TripDelayTime = underfrequency2TripDelayTime;
            Overfrequency1Limit = overfrequency1Limit;
            Overfrequency1TripDelayTime = overfrequency1TripDelayTime;
            Overfrequency2Limit = overfrequency2Limit;
            Overfrequency2TripDelayTime = overfrequency2TripDelayTime;
            ReconnectTime = reconnectTime;
        }
        public bool? Enabled { get; }
        public Volt? SustainedOperationOvervoltageLimit { get; }
        public Volt? Undervoltage1Limit { get; }
        /// <summary>
        /// Trip delays are plain decimals with no unit type, unlike the Volt and Frequency limits
        /// they pair with.
        /// </summary>
        public decimal? Undervoltage1TripDelayTime { get; }
        public Volt? Undervoltage2Limit { get; }
        public decimal? Undervoltage2TripDelayTime { get; }
        public Volt? Overvoltage1Limit { get; }
        public decimal? Overvoltage1TripDelayTime { get; }
        public Volt? Overvoltage2Limit { get; }
        public decimal? Overvoltage2TripDelayTime { get; }
        public Frequency? Underfrequency1Limit { get; }
        public decimal? Underfrequency1TripDelayTime { get; }
        public Frequency? Underfrequency2Limit { get; }
        public decimal? Underfrequency2TripDelayTime { get; }
        public Frequency? Overfrequency1Limit { get; }
        public decimal? Overfrequency1TripDelayTime { get; }
        public Frequency? Overfrequency2Limit { get; }
        public decimal? Overfrequency2TripDelayTime { get; }
        /// <summary>
        /// The reconnect time is a whole number, unlike the decimal trip delays above.
        /// </summary>
        public int? ReconnectTime { get; }
    }

    public class InstallerDetailDto
    {
        /// <summary>
        /// The contact strings are stored as given; they are declared non-null under the nullable
        /// context, but nothing rejects null or checks their format.
        /// </summary>
        public InstallerDetailDto(string name, string phone, string email)
        {
            Name = name;
            Phone = phone;
            Email = email;
        }
        public string Name { get; }
        public string Phone { get; }
        public string Email { get; }
    }

    public class InverterInformationDto
    {
        /// <summary>
        /// The four inverter-type flags are independent booleans. The constructor does not require
        /// exactly one of them to be true, so they cannot be assumed mutually exclusive.
        /// </summary>
        public InverterInformationDto(string model, string firmware, string rossVersion, bool isThreePhaseInverter, bool isSmartBatteryInverter, bool isSinglePhaseInverter, bool isGridTieInverter, string displayModelName)
        {
            Model = model;
            Firmware = firmware;
            RossVersion = rossVersion;
            IsThreePhaseInverter = isThreePhaseInverter;
            IsSmartBatteryInverter = isSmartBatteryInverter;
            IsSinglePhaseInverter = isSinglePhaseInverter;
            IsGridTieInverter = isGridTieInverter;
            DisplayModelName = displayModelName;
        }
        /// <summary>
        /// Model, Firmware, RossVersion and DisplayModelName have public setters and can change
        /// after construction, while the type flags are fixed once built.
        /// </summary>
        public string Model { get; set; }
        public string Firmware { get; set; }
        public string RossVersion { get; set; }
        public bool IsThreePhaseInverter { get; }
        public bool IsSmartBatteryInverter { get; }
        public bool IsSinglePhaseInverter { get; }
        public bool IsGridTieInverter { get; }
        public string DisplayModelName { get; set; }
    }

    public class PowerRateLimitDto
    {
        /// <summary>
        /// Stores the enable flag and three rate values as nullable decimals, with no unit type and
        /// no range check.
        /// </summary>
        public PowerRateLimitDto(bool? enabled, decimal? increaseInPower, decimal? reconnectionGradient, decimal? reductionInPower)
        {
            Enabled = enabled;
            IncreaseInPower = increaseInPower;
            ReconnectionGradient = reconnectionGradient;
            ReductionInPower = reductionInPower;
        }
        public bool? Enabled { get; }
        public decimal? IncreaseInPower { get; }
        public decimal? ReconnectionGradient { get; }
        public decimal? ReductionInPower { get; }
    }

    public class FrequencyResponseLimitsDto
    {
        /// <summary>
        /// Stores the enable flag and ten nullable frequency points. The constructor does not check
        /// how the points relate, for example that the lower continuous-operation limit is below
        /// the upper one.
        /// </summary>
        public FrequencyResponseLimitsDto(bool? enabled, Frequency? lowerLimitOfContinuousOperationRange, Frequency? upperLimitOfContinuousOperationRange, Frequency? deactivationFrequencyCharge, Frequency? deactivationFrequencyDischarge, Frequency? frequencyWherePowerOutputLevelIsMaximum, Frequency? frequencyWhereChargingPowerLevelIsZero, Frequency? frequencyWhereDischargingPowerLevelIsZero, Frequency? frequencyWherePowerLevelIsMinimum, Frequency? frequencyHysteresisMargin, Frequency? protectionGridRecoveryFrequencyHigh)
        {
            Enabled = enabled;
            LowerLimitOfContinuousOperationRange = lowerLimitOfContinuousOperationRange;
            UpperLimitOfContinuousOperationRange = upperLimitOfContinuousOperationRange;
            DeactivationFrequencyCharge = deactivationFrequencyCharge;
            DeactivationFrequencyDischarge = deactivationFrequencyDischarge;
            FrequencyWherePowerOutputLevelIsMaximum = frequencyWherePowerOutputLevelIsMaximum;
            FrequencyWhereChargingPowerLevelIsZero = frequencyWhereChargingPowerLevelIsZero;
            FrequencyWhereDischargingPowerLevelIsZero = frequencyWhereDischargingPowerLevelIsZero;
            FrequencyWherePowerLevelIsMinimum = frequencyWherePowerLevelIsMinimum;
            FrequencyHysteresisMargin = frequencyHysteresisMargin;
            ProtectionGridRecoveryFrequencyHigh = protectionGridRecoveryFrequencyHigh;
        }
        public bool? Enabled { get; }
        public Frequency? LowerLimitOfContinuousOperationRange { get; }
        public Frequency? UpperLimitOfContinuousOperationRange { get; }
        public Frequency? DeactivationFrequencyCharge { get; }
        public Frequency? DeactivationFrequencyDischarge { get; }
        public Frequency? FrequencyWherePowerOutputLevelIsMaximum { get; }
        public Frequency? FrequencyWhereChargingPowerLevelIsZero { get; }
        public Frequency? FrequencyWhereDischargingPowerLevelIsZero { get; }
        public Frequency? FrequencyWherePowerLevelIsMinimum { get; }
        public Frequency? FrequencyHysteresisMargin { get; }
        public Frequency? ProtectionGridRecoveryFrequencyHigh { get; }
    }  
    /// <summary>
    /// Holds the disturbance withstand band as a lower and an upper Volt?, a nullable VRTMode, and
    /// single- and three-phase phase-angle shift values as nullable integers; the two voltage
    /// limits are not compared.
    /// </summary>
    public class VoltageDisturbanceBandWithstand
    {
        public VoltageDisturbanceBandWithstand(bool? enabled, VRTMode? vrtMode, Volt? voltageDisturbanceWithstandLowerVoltageLimit, Volt? voltageDisturbanceWithstandUpperVoltageLimit, int? voltagePhaseAngleShiftWithstandSinglePhaseDisturbance, int? voltagePhaseAngleShiftWithstandThreePhaseDisturbance)
        {
            Enabled = enabled;
            VrtMode = vrtMode;
            VoltageDisturbanceWithstandLowerVoltageLimit = voltageDisturbanceWithstandLowerVoltageLimit;
            VoltageDisturbanceWithstandUpperVoltageLimit = voltageDisturbanceWithstandUpperVoltageLimit;
            VoltagePhaseAngleShiftWithstandSinglePhaseDisturbance = voltagePhaseAngleShiftWithstandSinglePhaseDisturbance;
            VoltagePhaseAngleShiftWithstandThreePhaseDisturbance = voltagePhaseAngleShiftWithstandThreePhaseDisturbance;
        }
        public bool? Enabled { get; }
        public VRTMode? VrtMode { get; }
        public Volt? VoltageDisturbanceWithstandLowerVoltageLimit { get; }
        public Volt? VoltageDisturbanceWithstandUpperVoltageLimit { get; }
        public int? VoltagePhaseAngleShiftWithstandSinglePhaseDisturbance { get; }
        public int? VoltagePhaseAngleShiftWithstandThreePhaseDisturbance { get; }
    }

    /// <summary>
    /// Holds four points, V1 to V4, each a voltage with a reactive-power value as a nullable
    /// decimal, and the arguments alternate voltage then value for each point. The compiler rejects
    /// a swap within a point because the two types differ. Swapping whole points, such as V1 with
    /// V2, still compiles, and no ordering check is made.
    /// </summary>
    public class VoltVarResponseDto
    {
        public VoltVarResponseDto(bool? enabled, Volt? v1Voltage, decimal? v1Var, Volt? v2Voltage, decimal? v2Var, Volt? v3Voltage, decimal? v3Var, Volt? v4Voltage, decimal? v4Var)
        {
            Enabled = enabled;
            V1Voltage = v1Voltage;
            V1Var = v1Var;
            V2Voltage = v2Voltage;
            V2Var = v2Var;
            V3Voltage = v3Voltage;
            V3Var = v3Var;
            V4Voltage = v4Voltage;
            V4Var = v4Var;
        }

        public bool? Enabled { get; }
        public Volt? V1Voltage { get; }
        public decimal? V1Var { get; }
        public Volt? V2Voltage { get; }
        public decimal? V2Var { get; }
        public Volt? V3Voltage { get; }
        public decimal? V3Var { get; }
        public Volt? V4Voltage { get; }
        public decimal? V4Var { get; }
    }

    /// <summary>
    /// Same four-point layout as VoltVarResponseDto, with a maximum value per point in place of the
    /// var value, so the same argument-order caution applies.
    /// </summary>
    public class VoltWattResponseDto
    {
        public VoltWattResponseDto(bool? enabled, Volt? v1Voltage, decimal? v1MaxValue, Volt? v2Voltage, decimal? v2MaxValue, Volt? v3Voltage, decimal? v3MaxValue, Volt? v4Voltage, decimal? v4MaxValue)
        {
            Enabled = enabled;
            V1Voltage = v1Voltage;
            V1MaxValue = v1MaxValue;
            V2Voltage = v2Voltage;
            V2MaxValue = v2MaxValue;
            V3Voltage = v3Voltage;
            V3MaxValue = v3MaxValue;
            V4Voltage = v4Voltage;
            V4MaxValue = v4MaxValue;
        }

        public bool? Enabled { get; }
        public Volt? V1Voltage { get; }
        public decimal? V1MaxValue { get; }
        public Volt? V2Voltage { get; }
        public decimal? V2MaxValue { get; }
        public Volt? V3Voltage { get; }
        public decimal? V3MaxValue { get; }
        public Volt? V4Voltage { get; }
        public decimal? V4MaxValue { get; }
    }

    public class FixedPowerFactorModeDto
    {
        /// <summary>
        /// An enable flag and one power-factor setpoint, both nullable; the setpoint is not
        /// range-checked.
        /// </summary>
        public FixedPowerFactorModeDto(bool? enabled, decimal? powerFactorSetpoint)
        {
            Enabled = enabled;
            PowerFactorSetpoint = powerFactorSetpoint;
        }
        public bool? Enabled { get; }
        public decimal? PowerFactorSetpoint { get; }
    }

    public class ReactivePowerModeDto
    {
        /// <summary>
        /// Same shape as FixedPowerFactorModeDto, holding a reactive-power setpoint instead.
        /// </summary>
        public ReactivePowerModeDto(bool? enabled, decimal? reactivePowerSetpoint)
        {
            Enabled = enabled;
            ReactivePowerSetpoint = reactivePowerSetpoint;
        }
        public bool? Enabled { get; }
        public decimal? ReactivePowerSetpoint { get; }
    }

    /// <summary>
    /// Three lists of setting keys: Unknowns, Nulls, and BadValues, which pairs each key with a
    /// description. The properties are get-only but the lists are mutable, so entries can be added
    /// after construction. The initializers make each list start empty and never null.
    /// </summary>
    public class GetGridInformationReport
    {
        public List<string> Unknowns { get; } = new List<string>();
        public List<string> Nulls { get; } = new List<string>();
        /// <summary>
        /// Nothing prevents the same key from appearing twice, or in more than one of the three
        /// lists.
        /// </summary>
        public List<(string Key, string Description)> BadValues { get; } = new List<(string Key, string Description)>();

        /// <summary>
        /// Leaves all three lists empty from their initializers.
        /// </summary>
        public GetGridInformationReport()
        {
        }

        /// <summary>
        /// Each non-null sequence is copied into a new list that replaces the empty one from the
        /// initializer, so later changes to the source do not show here. A null argument leaves
        /// that list empty. For example, (null, ["Region"], null) gives empty Unknowns and
        /// BadValues and a one-entry Nulls.
        /// </summary>
        public GetGridInformationReport(IEnumerable<string> unknowns, IEnumerable<string> nulls, IEnumerable<(string Key, string Description)> badValues)
        {
            if (unknowns != null)
                Unknowns = new List<string>(unknowns);

            if (nulls != null)
                Nulls = new List<string>(nulls);

            if (badValues != null)
                BadValues = new List<(string Key, string Description)>(badValues);
        }
    }

    /// <summary>
    /// Holds only the site address, stored as given.
    /// </summary>
    public class SiteInformationDto
    {
        public SiteInformationDto(string address)
        {
            Address = address;
        }
        public string Address { get; }
    }
}
