/*
 * Carries optional tuning values for a meter test, where every field is a nullable int, so null
 * stands apart from any number, zero included. Default yields an instance with every field null,
 * while FallbackSettings yields one with a concrete value for each field, and both are built fresh
 * on each read. The copy constructor and the full constructor share one positional parameter
 * order. Equals and GetHashCode cover all nine fields, so instances compare by value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    public class MeterTestDesiredSettings : IEquatable<MeterTestDesiredSettings>
    {
        /// <summary>
        /// Forwards b's fields by position. The parameter order (MissingClampThresholdInWatts,
        /// PowerCorrelationTolerance, TimeoutInSeconds) differs from the property declaration
        /// order, so a new field must go in at the matching position in both constructors. A null b
        /// throws NullReferenceException.
        /// </summary>
        public MeterTestDesiredSettings(MeterTestDesiredSettings b) : this(
            b.RampDelayInMilliseconds, 
            b.LowVoltageRampTargetW, 
            b.HighVoltageRampTargetW,
            b.InitialBatteryPauseRampInMilliseconds,
            b.MinNumOfCorrelations,
            b.NumberOfRamps,
            b.MissingClampThresholdInWatts,
            b.PowerCorrelationTolerance, 
            b.TimeoutInSeconds)
        {
        }

        /// <summary>
        /// Leaves every field null; Default uses this constructor.
        /// </summary>
        public MeterTestDesiredSettings()
        {
        }

        /// <summary>
        /// Any argument may be null, and no value is range-checked here.
        /// </summary>
        public MeterTestDesiredSettings(int? rampDelayInMilliseconds, int? lowVoltageRampTargetW, int? highVoltageRampTargetW, int? initialBatteryPauseRampInMilliseconds, int? minNumOfCorrelations, int? numberOfRamps, int? missingClampThresholdInWatts, int? powerCorrelationTolerance, int? timeoutInSeconds)
        {
            RampDelayInMilliseconds = rampDelayInMilliseconds;
            LowVoltageRampTargetW = lowVoltageRampTargetW;
            HighVoltageRampTargetW = highVoltageRampTargetW;
            InitialBatteryPauseRampInMilliseconds = initialBatteryPauseRampInMilliseconds;
            MinNumOfCorrelations = minNumOfCorrelations;
            NumberOfRamps = numberOfRamps;
            MissingClampThresholdInWatts = missingClampThresholdInWatts;
            PowerCorrelationTolerance = powerCorrelationTolerance;
            TimeoutInSeconds = timeoutInSeconds;
        }

        /// <summary>
        /// Returns a new instance on each read, so callers may change it freely. It never equals
        /// Default: RampDelayInMilliseconds, for example, is 5000 here and null there.
        /// </summary>
        public static MeterTestDesiredSettings FallbackSettings
        {
            get
            {
                return new MeterTestDesiredSettings(
                    5000, //RampDelayInMilliseconds
                    2500, //LowVoltageRampTargetW
                    5000, //HighVoltageRampTargetW
                    10000, //InitialBatteryPauseRampInMilliseconds
                    3, //MinNumOfCorrelations
                    5, //NumberOfRamps
                    100, //MissingClampThresholdInWatts
                    350, //PowerCorrelationTolerance
                    240 //TimeoutInSeconds
                );
            }           
        }

        /// <summary>
        /// Every field is null, so Default.Equals(new MeterTestDesiredSettings()) is true, and its
        /// hash depends only on the seed because each null contributes 0.
        /// </summary>
        public static MeterTestDesiredSettings Default
        {
            get
            {
                return new MeterTestDesiredSettings();
            }
        }

        public int? RampDelayInMilliseconds { get; set; }
        public int? LowVoltageRampTargetW { get; set; }
        public int? HighVoltageRampTargetW { get; set; }
        public int? InitialBatteryPauseRampInMilliseconds { get; set; }
        public int? MinNumOfCorrelations { get; set; }
        public int? NumberOfRamps { get; set; }
        public int? MissingClampThresholdInWatts { get; set; }
        public int? TimeoutInSeconds { get; set; }
        public int? PowerCorrelationTolerance { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as MeterTestDesiredSettings);
        }

        /// <summary>
        /// Both == and EqualityComparer&lt;int?&gt;.Default treat two nulls as equal and a null
        /// against a number as unequal, so the mixed styles give the same result; a null other
        /// returns false.
        /// </summary>
        public bool Equals(MeterTestDesiredSettings other)
        {
            return other != null &&
                   RampDelayInMilliseconds == other.RampDelayInMilliseconds &&
                   EqualityComparer<int?>.Default.Equals(LowVoltageRampTargetW, other.LowVoltageRampTargetW) &&
                   EqualityComparer<int?>.Default.Equals(HighVoltageRampTargetW, other.HighVoltageRampTargetW) &&
                   InitialBatteryPauseRampInMilliseconds == other.InitialBatteryPauseRampInMilliseconds &&
                   MinNumOfCorrelations == other.MinNumOfCorrelations &&
                   NumberOfRamps == other.NumberOfRamps &&
                   TimeoutInSeconds == other.TimeoutInSeconds &&
                   EqualityComparer<int?>.Default.Equals(MissingClampThresholdInWatts, other.MissingClampThresholdInWatts) &&
                   EqualityComparer<int?>.Default.Equals(PowerCorrelationTolerance, other.PowerCorrelationTolerance);
        }

        /// <summary>
        /// Fields are folded in a different order from the one Equals lists. This does no harm,
        /// since equal instances still produce equal hashes. A null field adds 0 before the next
        /// multiplication.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 1102038487;
            hashCode = hashCode * -1521134295 + RampDelayInMilliseconds.GetHashCode();
            hashCode = hashCode * -1521134295 + LowVoltageRampTargetW.GetHashCode();
            hashCode = hashCode * -1521134295 + HighVoltageRampTargetW.GetHashCode();
            hashCode = hashCode * -1521134295 + InitialBatteryPauseRampInMilliseconds.GetHashCode();
            hashCode = hashCode * -1521134295 + MinNumOfCorrelations.GetHashCode();
            hashCode = hashCode * -1521134295 + NumberOfRamps.GetHashCode();
            hashCode = hashCode * -1521134295 + MissingClampThresholdInWatts.GetHashCode();
            hashCode = hashCode * -1521134295 + TimeoutInSeconds.GetHashCode();
            hashCode = hashCode * -1521134295 + PowerCorrelationTolerance.GetHashCode();
            return hashCode;
        }

    }
}
