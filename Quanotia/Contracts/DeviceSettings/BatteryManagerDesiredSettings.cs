/*
 * Holds one set of desired battery manager settings as a mutable, JSON-constructible value object
 * whose equality covers every setting. Three constructors chain into the long one marked for
 * Newtonsoft.Json. The copy constructor passes it another instance's property values, and the
 * two-argument one passes nulls for everything after manufacturer and count. That constructor
 * stores nearly every argument unchanged, so an omitted setting stays null. Only the delay falls
 * back to a private default, and the two interlock dictionaries fall back to empty ones. Equals
 * and GetHashCode then read every property in the same order and rely on those dictionaries being
 * non-null.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry;
using Quanotia.Extensions;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Quanotia.Contracts.DeviceSettings
{
    [SuppressMessage("ReSharper", "ArrangeAccessorOwnerBody")]
    public class BatteryManagerDesiredSettings
        : IEquatable<BatteryManagerDesiredSettings>
    {
        /// <summary>
        /// Public const values are copied into calling code at compile time, so changing one here
        /// only reaches other assemblies once they are rebuilt.
        /// </summary>
        public const decimal DefaultAutoChargePowerW = 1000m;
        /// <summary>
        /// Internal, so it can only be read from this assembly or from assemblies granted access to
        /// its internals.
        /// </summary>
        internal const decimal DefaultOffgridRechargeSoC = 0m;

        /// <summary>
        /// The constructor does not fill a missing value from this constant, so a null
        /// commsFailureDisconnectTimeS stays null in CommsFailureDisconnectTimeS.
        /// </summary>
        public const int DefaultCommsFailureDisconnectTimeS = 30;
        /// <summary>
        /// Qualified with Telemetry because a bare LVControlMethod in this expression would resolve
        /// to the property of that name rather than to the enum.
        /// </summary>
        public const LVControlMethod DefaultControlMethod = Telemetry.LVControlMethod.SummedMethod;

        /// <summary>
        /// The only default the constructor applies to a scalar setting. A null delayMs becomes
        /// 500, so DelayMs is non-null right after construction, though its setter still accepts
        /// null later.
        /// </summary>
        private const int DefaultDelayMs = 500;


        /// <summary>
        /// Newtonsoft.Json calls this constructor when deserializing and matches JSON property
        /// names to parameter names. A property missing from the JSON arrives as null, or as the
        /// default enum value for manufacturer, so it gets the same fallbacks as a direct call with
        /// null. Its parameter order is what the other two constructors repeat positionally.
        /// </summary>
        [JsonConstructor]
        public BatteryManagerDesiredSettings(Manufacturer manufacturer, int? batteryCount,
                                             // Automatic stuff
                                             int? delayMs, 
                                             bool? disallowAutomaticSoftwareStartup,
                                             bool? disallowAutomaticHardwareStartup,
                                             bool? disallowAutomaticSoftwareShutdown,
                                             bool? disallowAutomaticInternalProtectionRecovery,
                                             bool? allowStartingWithoutInverter,
                                             int? commsFailureDisconnectTimeS,
                                             BatteryFirmwareDesiredSettings firmware,
                                             int? totalCapacityAh,
                                             bool? disableAutoChargeBelowMinSoC,
                                             int? autoChargeBelowMinSoCThresholdPercent,
                                             Watt? autoChargeBelowMinSoCPowerW,
                                             BatteryPlateRatingsDesiredSettings plateRatings,
                                             // Interlocks
                                             bool? interlocksEnabled,
                                             Dictionary<string, bool> remoteBatteryInterlocks,
                                             Dictionary<string, bool> perInterlockEnabled,

                                             decimal? currentImbalanceLimitA,
                                             TimeSpan? currentImbalanceWindowSize,
                                             decimal? currentImbalanceWindowPercent,

                                             decimal? currentLostLimitA,
                                             TimeSpan? currentLostWindowSize,
                                             decimal? currentLostWindowPercent,

                                             TimeSpan? mismatchSaveInterval,
                                             TimeSpan? mismatchTriggerTime,

                                             decimal? moduleMinimumVoltageV,
                                             TimeSpan? moduleMinimumVoltageWindowSize,
                                             decimal? moduleMinimumVoltageWindowPercent,

                                             TimeSpan? moduleAlarmsWindowSize,
                                             decimal? moduleAlarmsWindowPercent,
                                             decimal? safeBatteryRestartVoltage,
                                             LVControlMethod? lvControlMethod,
                                             // balance charging and auto-charging
                                             bool? autoForceChargeFromBMSRequest,
                                             bool? autoBalanceChargeFromBMSRequest,
                                             Watt? autoChargePowerW,
                                             DateTime? balanceChargeNotEarlierThanUtc,
                                             int? balanceChargeWaitAtLeastH,
                                             int? balanceChargeMinH,
                                             int? balanceChargeMaxH,
                                             Watt? balanceChargeStage1PowerW,
                                             Watt? balanceChargeStage2PowerW,
                                             Volt? balanceChargeStage2VoltageV,
                                             int? balanceChargeMinDischargePeriodH,
                                             int? batteryChannel)
        {
            // Manufacturer is a non-nullable enum, so unlike the other settings it always holds a
            // value.
            Manufacturer = manufacturer;
            BatteryCount = batteryCount;
            // The ?? only replaces null: a delayMs of null gives 500, while a delayMs of 0 stays
            // 0.
            DelayMs = delayMs ?? DefaultDelayMs;
            DisallowAutomaticSoftwareStartup = disallowAutomaticSoftwareStartup;
            DisallowAutomaticHardwareStartup = disallowAutomaticHardwareStartup;
            DisallowAutomaticSoftwareShutdown = disallowAutomaticSoftwareShutdown;
            DisallowAutomaticInternalProtectionRecovery = disallowAutomaticInternalProtectionRecovery;
            AllowStartingWithoutInverter = allowStartingWithoutInverter;
            CommsFailureDisconnectTimeS = commsFailureDisconnectTimeS;
            // Stored by reference, not copied, so the caller and this instance see the same
            // Firmware object; the same holds for PlateRatings.
            Firmware = firmware;
            TotalCapacityAh = totalCapacityAh;
            DisableAutoChargeBelowMinSoC = disableAutoChargeBelowMinSoC;
            AutoChargeBelowMinSoCThresholdPercent = autoChargeBelowMinSoCThresholdPercent;
            AutoChargeBelowMinSoCPowerW = autoChargeBelowMinSoCPowerW;
            PlateRatings = plateRatings;

            // Interlocks
            InterlocksEnabled = interlocksEnabled;
            // Replacing null with an empty dictionary keeps Equals and GetHashCode from
            // dereferencing null when the argument or JSON property was missing. A non-null
            // argument is kept by reference, so later changes to the caller's dictionary show up
            // here.
            RemoteBatteryInterlocks = remoteBatteryInterlocks ?? new Dictionary<string, bool>();
            // Same null fallback and reference sharing as RemoteBatteryInterlocks.
            PerInterlockEnabled = perInterlockEnabled ?? new Dictionary<string, bool>();

            // Limit, window and percent values for each check are stored independently. Nothing
            // here ties a percent to a 0 to 100 range or a window to a positive span.
            CurrentImbalanceLimitA = currentImbalanceLimitA;
            CurrentImbalanceWindowSize = currentImbalanceWindowSize;
            CurrentImbalanceWindowPercent = currentImbalanceWindowPercent;

            CurrentLostLimitA = currentLostLimitA;
            CurrentLostWindowSize = currentLostWindowSize;
            CurrentLostWindowPercent = currentLostWindowPercent;

            MismatchSaveInterval = mismatchSaveInterval;
            MismatchTriggerTime = mismatchTriggerTime;

            ModuleMinimumVoltageV = moduleMinimumVoltageV;
            ModuleMinimumVoltageWindowSize = moduleMinimumVoltageWindowSize;
            ModuleMinimumVoltageWindowPercent = moduleMinimumVoltageWindowPercent;

            ModuleAlarmsWindowSize = moduleAlarmsWindowSize;
            ModuleAlarmsWindowPercent = moduleAlarmsWindowPercent;
            SafeBatteryRestartVoltage = safeBatteryRestartVoltage;
            LVControlMethod = lvControlMethod;
            // balance charging and auto-charging
            AutoForceChargeFromBMSRequest = autoForceChargeFromBMSRequest;
            AutoBalanceChargeFromBMSRequest = autoBalanceChargeFromBMSRequest;
            AutoChargePowerW = autoChargePowerW;
            // Stored as given with no conversion of its DateTime kind. Equals later compares it by
            // ticks only, so values of different kinds with equal ticks count as equal.
            BalanceChargeNotEarlierThanUtc = balanceChargeNotEarlierThanUtc;
            // Hour counts are kept exactly as passed. No check ties BalanceChargeMinH to
            // BalanceChargeMaxH or rejects negative values.
            BalanceChargeWaitAtLeastH = balanceChargeWaitAtLeastH;
            BalanceChargeMinH = balanceChargeMinH;
            BalanceChargeMaxH = balanceChargeMaxH;
            BalanceChargeStage1PowerW = balanceChargeStage1PowerW;
            BalanceChargeStage2PowerW = balanceChargeStage2PowerW;
            BalanceChargeStage2VoltageV = balanceChargeStage2VoltageV;
            BalanceChargeMinDischargePeriodH = balanceChargeMinDischargePeriodH;
            BatteryChannel = batteryChannel;
        }

        /// <summary>
        /// Copies by passing each property of b to the main constructor, so the result shares b's
        /// Firmware, PlateRatings and both dictionaries rather than owning copies; editing a
        /// dictionary through one instance changes the other. The constructor fallbacks run again,
        /// so if b.DelayMs had been set to null after construction, the copy gets 500. A null b
        /// throws NullReferenceException on the first property read.
        /// </summary>
        public BatteryManagerDesiredSettings(BatteryManagerDesiredSettings b)
            : this(b.Manufacturer, b.BatteryCount,
                   b.DelayMs,
                   b.DisallowAutomaticSoftwareStartup,
                   b.DisallowAutomaticHardwareStartup,
                   b.DisallowAutomaticSoftwareShutdown,
                   b.DisallowAutomaticInternalProtectionRecovery,
                   b.AllowStartingWithoutInverter,
                   b.CommsFailureDisconnectTimeS,
                   b.Firmware,
                   b.TotalCapacityAh,
                   b.DisableAutoChargeBelowMinSoC,
                   b.AutoChargeBelowMinSoCThresholdPercent,
                   b.AutoChargeBelowMinSoCPowerW,
                   b.PlateRatings,
                   b.InterlocksEnabled,
                   b.RemoteBatteryInterlocks,
                   b.PerInterlockEnabled,
                   b.CurrentImbalanceLimitA,
                   b.CurrentImbalanceWindowSize,
                   b.CurrentImbalanceWindowPercent,
                   b.CurrentLostLimitA,
                   b.CurrentLostWindowSize,
                   b.CurrentLostWindowPercent,
                   b.MismatchSaveInterval,
                   b.MismatchTriggerTime,
                   b.ModuleMinimumVoltageV,
                   b.ModuleMinimumVoltageWindowSize,
                   b.ModuleMinimumVoltageWindowPercent,
                   b.ModuleAlarmsWindowSize,
                   b.ModuleAlarmsWindowPercent,
                   b.SafeBatteryRestartVoltage,
                   b.LVControlMethod,
                   b.AutoForceChargeFromBMSRequest,
                   b.AutoBalanceChargeFromBMSRequest,
                   b.AutoChargePowerW,
                   b.BalanceChargeNotEarlierThanUtc,
                   b.BalanceChargeWaitAtLeastH,
                   b.BalanceChargeMinH,
                   b.BalanceChargeMaxH,
                   b.BalanceChargeStage1PowerW,
                   b.BalanceChargeStage2PowerW,
                   b.BalanceChargeStage2VoltageV,
                   b.BalanceChargeMinDischargePeriodH,
                   b.BatteryChannel)
        {
        }

        /// <summary>
        /// Passes null for all 43 remaining parameters, so the result has DelayMs 500, two empty
        /// interlock dictionaries and every other setting null. The nulls are positional: adding a
        /// parameter to the main constructor means adding one more null here, or the argument count
        /// no longer matches.
        /// </summary>
        public BatteryManagerDesiredSettings(Manufacturer manufacturer, int? batteryCount)
            : this(manufacturer, batteryCount, null, null, null, null, null, null, null, null, null,
                   null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                   null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                   null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Expression-bodied, so every read builds a fresh instance. Callers may mutate the result
        /// without affecting other readers, and two reads are Equal but not the same reference.
        /// </summary>
        public static BatteryManagerDesiredSettings Default =>
            new BatteryManagerDesiredSettings(Manufacturer.None, 0);


        public Manufacturer Manufacturer { get; set; }

        public int? BatteryCount { get; set; }
        public int? DelayMs { get; set; }

        public bool? DisallowAutomaticSoftwareStartup { get; set; }
        public bool? DisallowAutomaticHardwareStartup { get; set; }
        public bool? DisallowAutomaticSoftwareShutdown { get; set; }
        public bool? DisallowAutomaticInternalProtectionRecovery { get; set; }
        public bool? AllowStartingWithoutInverter { get; set; }

        public int? CommsFailureDisconnectTimeS { get; set; }

        /// <summary>
        /// May be null. Equals and GetHashCode go through EqualityComparer&lt;T&gt;.Default, which
        /// treats two nulls as equal and hashes null to 0.
        /// </summary>
        public BatteryFirmwareDesiredSettings Firmware { get; set; }

        public int? TotalCapacityAh { get; set; }

        public bool? DisableAutoChargeBelowMinSoC { get; set; }
        public int? AutoChargeBelowMinSoCThresholdPercent { get; set; }
        public Watt? AutoChargeBelowMinSoCPowerW { get; set; }

        /// <summary>
        /// Same null handling and reference sharing as Firmware.
        /// </summary>
        public BatteryPlateRatingsDesiredSettings PlateRatings { get; set; }

        public bool? InterlocksEnabled { get; set; }

        /// <summary>
        /// Keep it non-null: Equals and GetHashCode call methods on it directly, and only the
        /// constructor substitutes an empty dictionary.
        /// </summary>
        public Dictionary<string, bool> RemoteBatteryInterlocks { get; set; }

        /// <summary>
        /// Same non-null rule as RemoteBatteryInterlocks; Equals compares its entries in
        /// enumeration order.
        /// </summary>
        public Dictionary<string, bool> PerInterlockEnabled { get; set; }

        public decimal? CurrentImbalanceLimitA { get; set; }
        public TimeSpan? CurrentImbalanceWindowSize { get; set; }
        public decimal? CurrentImbalanceWindowPercent { get; set; }

        public decimal? CurrentLostLimitA { get; set; }
        public TimeSpan? CurrentLostWindowSize { get; set; }
        public decimal? CurrentLostWindowPercent { get; set; }

        public TimeSpan? MismatchSaveInterval { get; set; }
        public TimeSpan? MismatchTriggerTime { get; set; }

        public decimal? ModuleMinimumVoltageV { get; set; }
        public TimeSpan? ModuleMinimumVoltageWindowSize { get; set; }
        public decimal? ModuleMinimumVoltageWindowPercent { get; set; }

        public TimeSpan? ModuleAlarmsWindowSize { get; set; }
        public decimal? ModuleAlarmsWindowPercent { get; set; }
        public decimal? SafeBatteryRestartVoltage { get; set; }
        /// <summary>
        /// Named the same as its enum type. In type positions such as
        /// EqualityComparer&lt;LVControlMethod?&gt; the name still means the enum, but in
        /// expressions inside this class it means this property.
        /// </summary>
        public LVControlMethod? LVControlMethod { get; set; }
        // charging and balance charging
        public bool? AutoForceChargeFromBMSRequest { get; set; }
        public bool? AutoBalanceChargeFromBMSRequest { get; set; }
        public Watt? AutoChargePowerW { get; set; }
        public DateTime? BalanceChargeNotEarlierThanUtc { get; set; }
        public int? BalanceChargeWaitAtLeastH { get; set; }
        public int? BalanceChargeMinH { get; set; }
        public int? BalanceChargeMaxH { get; set; }
        public Watt? BalanceChargeStage1PowerW { get; set; }
        public Watt? BalanceChargeStage2PowerW { get; set; }
        public Volt? BalanceChargeStage2VoltageV { get; set; }
        public int? BalanceChargeMinDischargePeriodH { get; set; }
        public int? BatteryChannel { get; set; }

        /// <summary>
        /// The as-cast yields null for a null argument or any other type, and the typed overload
        /// returns false for null, so those cases are unequal without a separate type check. An
        /// instance of a derived class passes the cast and is compared on these properties alone.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as BatteryManagerDesiredSettings);
        }

        public bool Equals(BatteryManagerDesiredSettings other)
        {
            // Chains every comparison with &&, so it stops at the first difference. Nullable and
            // reference settings use EqualityComparer<T>.Default, where two nulls are equal and
            // null against a value is not. The dictionaries use SequenceEqual over key/value
            // pairs, so the same entries in a different enumeration order count as different. Any
            // property folded into GetHashCode must also be compared here, or two Equal instances
            // could hash differently.
            return other != null && Manufacturer == other.Manufacturer &&
                   EqualityComparer<int?>.Default.Equals(BatteryCount, other.BatteryCount) &&
                   EqualityComparer<int?>.Default.Equals(DelayMs, other.DelayMs) &&
                   EqualityComparer<bool?>.Default.Equals(DisallowAutomaticSoftwareStartup, other.DisallowAutomaticSoftwareStartup) &&
                   EqualityComparer<bool?>.Default.Equals(DisallowAutomaticHardwareStartup, other.DisallowAutomaticHardwareStartup) &&
                   EqualityComparer<bool?>.Default.Equals(DisallowAutomaticSoftwareShutdown, other.DisallowAutomaticSoftwareShutdown) &&
                   EqualityComparer<bool?>.Default.Equals(DisallowAutomaticInternalProtectionRecovery, other.DisallowAutomaticInternalProtectionRecovery) &&
                   EqualityComparer<bool?>.Default.Equals(AllowStartingWithoutInverter, other.AllowStartingWithoutInverter) &&
                   EqualityComparer<int?>.Default.Equals(CommsFailureDisconnectTimeS, other.CommsFailureDisconnectTimeS) &&
                   EqualityComparer<int?>.Default.Equals(TotalCapacityAh, other.TotalCapacityAh) &&
                   EqualityComparer<bool?>.Default.Equals(DisableAutoChargeBelowMinSoC, other.DisableAutoChargeBelowMinSoC) &&
                   EqualityComparer<int?>.Default.Equals(AutoChargeBelowMinSoCThresholdPercent, other.AutoChargeBelowMinSoCThresholdPercent) &&
                   EqualityComparer<Watt?>.Default.Equals(AutoChargeBelowMinSoCPowerW, other.AutoChargeBelowMinSoCPowerW) &&
                   EqualityComparer<BatteryFirmwareDesiredSettings>.Default.Equals(Firmware, other.Firmware) && 
                   EqualityComparer<BatteryPlateRatingsDesiredSettings>.Default.Equals(PlateRatings, other.PlateRatings) && 
                   EqualityComparer<bool?>.Default.Equals(InterlocksEnabled, other.InterlocksEnabled) && 
                   RemoteBatteryInterlocks.SequenceEqual(other.RemoteBatteryInterlocks) &&
                   PerInterlockEnabled.SequenceEqual(other.PerInterlockEnabled) && 
                   EqualityComparer<decimal?>.Default.Equals(CurrentImbalanceLimitA, other.CurrentImbalanceLimitA) && 
                   EqualityComparer<TimeSpan?>.Default.Equals(CurrentImbalanceWindowSize, other.CurrentImbalanceWindowSize) && 
                   EqualityComparer<decimal?>.Default.Equals(CurrentImbalanceWindowPercent, other.CurrentImbalanceWindowPercent) && 
                   EqualityComparer<decimal?>.Default.Equals(CurrentLostLimitA, other.CurrentLostLimitA) && 
                   EqualityComparer<TimeSpan?>.Default.Equals(CurrentLostWindowSize, other.CurrentLostWindowSize) && 
                   EqualityComparer<decimal?>.Default.Equals(CurrentLostWindowPercent, other.CurrentLostWindowPercent) && 
                   EqualityComparer<TimeSpan?>.Default.Equals(MismatchSaveInterval, other.MismatchSaveInterval) && 
                   EqualityComparer<TimeSpan?>.Default.Equals(MismatchTriggerTime, other.MismatchTriggerTime) && 
                   EqualityComparer<decimal?>.Default.Equals(ModuleMinimumVoltageV, other.ModuleMinimumVoltageV) && 
                   EqualityComparer<TimeSpan?>.Default.Equals(ModuleMinimumVoltageWindowSize, other.ModuleMinimumVoltageWindowSize) && 
                   EqualityComparer<decimal?>.Default.Equals(ModuleMinimumVoltageWindowPercent, other.ModuleMinimumVoltageWindowPercent) && 
                   EqualityComparer<TimeSpan?>.Default.Equals(ModuleAlarmsWindowSize, other.ModuleAlarmsWindowSize) && 
                   EqualityComparer<decimal?>.Default.Equals(ModuleAlarmsWindowPercent, other.ModuleAlarmsWindowPercent) && 
                   EqualityComparer<decimal?>.Default.Equals(SafeBatteryRestartVoltage, other.SafeBatteryRestartVoltage) && 
                   EqualityComparer<LVControlMethod?>.Default.Equals(LVControlMethod, other.LVControlMethod)
                   // charging and balance charging
                   && EqualityComparer<bool?>.Default.Equals(AutoForceChargeFromBMSRequest, other.AutoForceChargeFromBMSRequest)
                   && EqualityComparer<bool?>.Default.Equals(AutoBalanceChargeFromBMSRequest, other.AutoBalanceChargeFromBMSRequest)
                   && EqualityComparer<Watt?>.Default.Equals(AutoChargePowerW, other.AutoChargePowerW)
                   && EqualityComparer<DateTime?>.Default.Equals(BalanceChargeNotEarlierThanUtc, other.BalanceChargeNotEarlierThanUtc)
                   && EqualityComparer<int?>.Default.Equals(BalanceChargeWaitAtLeastH, other.BalanceChargeWaitAtLeastH)
                   && EqualityComparer<int?>.Default.Equals(BalanceChargeMinH, other.BalanceChargeMinH)
                   && EqualityComparer<int?>.Default.Equals(BalanceChargeMaxH, other.BalanceChargeMaxH)
                   && EqualityComparer<Watt?>.Default.Equals(BalanceChargeStage1PowerW, other.BalanceChargeStage1PowerW)
                   && EqualityComparer<Watt?>.Default.Equals(BalanceChargeStage2PowerW, other.BalanceChargeStage2PowerW)
                   && EqualityComparer<Volt?>.Default.Equals(BalanceChargeStage2VoltageV, other.BalanceChargeStage2VoltageV)
                   && EqualityComparer<int?>.Default.Equals(BalanceChargeMinDischargePeriodH, other.BalanceChargeMinDischargePeriodH)
                   && EqualityComparer<int?>.Default.Equals(BatteryChannel, other.BatteryChannel);
        }

        /// <summary>
        /// Folds every property that Equals compares into one int, so Equal instances give the same
        /// hash. All properties are settable, so the hash changes when a setting changes. An
        /// instance mutated while used as a key in a hash-based collection can no longer be found
        /// there.
        /// </summary>
        public override int GetHashCode()
        {
            // Starts from a fixed seed and, for each property, multiplies the running value by the
            // same constant before adding that property's hash. The order of these lines therefore
            // affects the result. The products exceed int range and rely on C#'s default unchecked
            // wraparound.
            int hashCode = 1176746269;
            // Manufacturer is a non-nullable enum, so its own GetHashCode is called directly.
            hashCode = hashCode * -1521134295 + Manufacturer.GetHashCode();
            // For a null nullable, EqualityComparer<T>.Default.GetHashCode returns 0, so an unset
            // setting still passes through the multiply step and changes the result.
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(BatteryCount);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(DelayMs);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DisallowAutomaticSoftwareStartup);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DisallowAutomaticHardwareStartup);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DisallowAutomaticSoftwareShutdown);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DisallowAutomaticInternalProtectionRecovery);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(AllowStartingWithoutInverter);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(CommsFailureDisconnectTimeS);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(TotalCapacityAh);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DisableAutoChargeBelowMinSoC);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(AutoChargeBelowMinSoCThresholdPercent);
            hashCode = hashCode * -1521134295 + EqualityComparer<Watt?>.Default.GetHashCode(AutoChargeBelowMinSoCPowerW);
            // Firmware and PlateRatings contribute whatever hash their own types define, and 0
            // when null.
            hashCode = hashCode * -1521134295 + EqualityComparer<BatteryFirmwareDesiredSettings>.Default.GetHashCode(Firmware);
            hashCode = hashCode * -1521134295 + EqualityComparer<BatteryPlateRatingsDesiredSettings>.Default.GetHashCode(PlateRatings);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(InterlocksEnabled);
            // Hashes the dictionary values in enumeration order, matching the SequenceEqual
            // check in Equals. Relies on the constructor having replaced a null dictionary with an
            // empty one.
            hashCode = hashCode * -1521134295 + RemoteBatteryInterlocks.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + PerInterlockEnabled.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(CurrentImbalanceLimitA);
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(CurrentImbalanceWindowSize);
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(CurrentImbalanceWindowPercent);
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(CurrentLostLimitA);
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(CurrentLostWindowSize);
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(CurrentLostWindowPercent);
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(MismatchSaveInterval);
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(MismatchTriggerTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(ModuleMinimumVoltageV);
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(ModuleMinimumVoltageWindowSize);
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(ModuleMinimumVoltageWindowPercent);
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(ModuleAlarmsWindowSize);
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(ModuleAlarmsWindowPercent);
            hashCode = hashCode * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(SafeBatteryRestartVoltage);
            hashCode = hashCode * -1521134295 + EqualityComparer<LVControlMethod?>.Default.GetHashCode(LVControlMethod);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(AutoForceChargeFromBMSRequest);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(AutoBalanceChargeFromBMSRequest);
            hashCode = hashCode * -1521134295 + EqualityComparer<Watt?>.Default.GetHashCode(AutoChargePowerW);
            // DateTime hashing ignores the kind, matching Equals comparing only ticks.
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(BalanceChargeNotEarlierThanUtc);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(BalanceChargeWaitAtLeastH);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(BalanceChargeMinH);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(BalanceChargeMaxH);
            hashCode = hashCode * -1521134295 + EqualityComparer<Watt?>.Default.GetHashCode(BalanceChargeStage1PowerW);
            hashCode = hashCode * -1521134295 + EqualityComparer<Watt?>.Default.GetHashCode(BalanceChargeStage2PowerW);
            hashCode = hashCode * -1521134295 + EqualityComparer<Volt?>.Default.GetHashCode(BalanceChargeStage2VoltageV);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(BalanceChargeMinDischargePeriodH);
            // The last property folded in; BatteryChannel also ends the Equals chain and the
            // constructor's parameter list.
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(BatteryChannel);
            return hashCode;
        }
    }
}
