/*
 * Carries the set of constraints to apply to a device, keyed by integer, together with a version
 * number, an optional disable flag and a last-update time. Sets are compared by value. Every
 * constructor leaves Constraints non-null: the main one replaces a null dictionary with an empty
 * one, and the parameterless one keeps the initializer's dictionary. Equality and hashing use the
 * constraints, the version and the flag, but not LastUpdatedUtc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    public class ConstraintDesiredSettings : IEquatable<ConstraintDesiredSettings>
    {
        [JsonConstructor]
        public ConstraintDesiredSettings(Dictionary<int, ConstraintInfoDto> constraints, int version, bool? disableConstraints, DateTime? lastUpdatedUtc)
        {
            // A non-null dictionary is stored by reference, not copied.
            Constraints = constraints ?? new Dictionary<int, ConstraintInfoDto>();

            Version = version;
            DisableConstraints = disableConstraints;
            LastUpdatedUtc = lastUpdatedUtc;
        }

        /// <summary>
        /// The copy shares other's dictionary, so adding or removing a constraint on either object
        /// shows in both. other must not be null.
        /// </summary>
        public ConstraintDesiredSettings(ConstraintDesiredSettings other)
            : this(other.Constraints, other.Version, other.DisableConstraints, other.LastUpdatedUtc)
        {
        }

        /// <summary>
        /// Leaves Version at 0, the flag and time null, and Constraints as the empty dictionary
        /// from the initializer.
        /// </summary>
        public ConstraintDesiredSettings()
        {
        }

        public static ConstraintDesiredSettings Default => new ConstraintDesiredSettings();

        /// <summary>
        /// Get-only, so it can be replaced only in a constructor. Callers still change its contents
        /// through the dictionary itself.
        /// </summary>
        [JsonProperty]
        public Dictionary<int, ConstraintInfoDto> Constraints { get; } = new Dictionary<int, ConstraintInfoDto>();

        [JsonProperty]
        public int Version { get; private set; }

        /// <summary>
        /// Serialized as "disabled" rather than under the property name.
        /// </summary>
        [JsonProperty("disabled")]
        public bool? DisableConstraints { get; private set; }

        [JsonProperty]
        public DateTime? LastUpdatedUtc { get; private set; }
        
        public override bool Equals(object obj)
        {
            return Equals(obj as ConstraintDesiredSettings);
        }

        public bool Equals(ConstraintDesiredSettings other)
        {
            // Both sides are sorted by key before the pairwise comparison, so insertion order does
            // not matter: {2:a, 1:b} equals {1:b, 2:a}. A null other gives false.
            var sameConstraints = other?.Constraints != null && other.Constraints
                    .OrderBy(kvp => kvp.Key)
                    .SequenceEqual(
                        Constraints.OrderBy(kvp => kvp.Key));

            // Two instances that differ only in LastUpdatedUtc count as equal.
            return other != null &&
                    sameConstraints &&
                   Version == other.Version &&
                   DisableConstraints == other.DisableConstraints;
        }

        public override int GetHashCode()
        {
            var hashCode = -1263709617;

            // Adds each pair's key hash and value hash, then sums those results unchecked so
            // overflow wraps. Addition ignores order, matching the key-order-independent Equals,
            // and an empty dictionary contributes 0.
            hashCode = hashCode * -1521134295 + Constraints.Select(p => p.Key.GetHashCode() + p.Value.GetHashCode()).Aggregate(0, (sum, h) => unchecked(sum + h));
            hashCode = hashCode * -1521134295 + Version.GetHashCode();
            hashCode = hashCode * -1521134295 + DisableConstraints.GetHashCode();

            return hashCode;
        }
    }
}
