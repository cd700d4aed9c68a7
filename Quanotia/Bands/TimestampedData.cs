namespace Quanotia.Bands
{
    using System.Collections.Generic;
    using NodaTime;

    /// <summary>
    /// Provides a struct/value containing a value paired with its timestamp.
    /// </summary>
    /// <typeparam name="T">The type of value</typeparam>
    public struct TimestampedData<T>: System.IEquatable<TimestampedData<T>> {
        /// <summary>
        /// Create a new value-timestamp pair - fully supports all Value types where needed.
        /// </summary>
        /// <param name="value">The value to assign to this.</param>
        /// <param name="at">The timestamp to assign.</param>
        public TimestampedData(T value, Duration at) {
            // The at value is a NodaTime Duration, so AsOf is an offset from some reference point,
            // not a calendar instant.
            Value = value;
            AsOf = at;
        }

        /// <summary>
        ///  The value to be paired with the given timestamp.
        /// </summary>
        public T Value { get; private set; }

        /// <summary>
        /// The timestamp associated with this value
        /// </summary>
        public Duration AsOf { get; private set; }

        /// <summary>
        /// Checks whether two expressions are equal or not
        /// </summary>
        /// <param name="left">left expression</param>
        /// <param name="right">right expression</param>
        public static bool operator ==(TimestampedData<T> left, TimestampedData<T> right) {
            // Equality needs both AsOf and Value to match; Value uses the default comparer, so
            // reference types compare by their own Equals.
            return left.Equals(right);
        }

        /// <summary>
        /// Checks whether two expressions are not equal or not
        /// </summary>
        /// <param name="left">left expression</param>
        /// <param name="right">right expression</param>
        public static bool operator !=(TimestampedData<T> left, TimestampedData<T> right) {
            return !(left == right);
        }

        /// <summary>
        /// Determines if this object is Equals to another input object
        /// </summary>
        /// <param name="obj">The input/checking object</param>
        /// <returns>True if they are equal, false otherwise</returns>
        public override bool Equals(object obj) {
            // Any other type, or a null object, is unequal, including a boxed TimestampedData of a
            // different T.
            if (obj is TimestampedData<T> comparedTo) {
                return this.Equals(comparedTo);
            }
            return false;
        }

        /// <summary>
        /// Determines if this object is Equals to another input object
        /// </summary>
        /// <param name="other">The input/checking object</param>
        /// <returns>True if they are equal, false otherwise</returns>
        public bool Equals(TimestampedData<T> other) {
            return EqualityComparer<Duration>.Default.Equals(this.AsOf, other.AsOf) &&
                   EqualityComparer<T>.Default.Equals(this.Value, other.Value);
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="TimestampedData{T}"/> object.
        /// </summary>
        /// <returns>The Hash of this Object.</returns>
        public override int GetHashCode() {
            // Combines AsOf first and then Value, the same fields Equals checks, so equal pairs
            // always get equal hashes.
            int hashCode = 593015419;
            hashCode = hashCode * -1521134295 + EqualityComparer<Duration>.Default.GetHashCode(this.AsOf);
            // A null Value is fine here, as the default comparer hashes it to 0.
            hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(this.Value);
            return hashCode;
        }
    }

    public static class TimestampedDataBuilder
    {
        /// <summary>
        /// Lets the compiler infer T from the value, so callers need not write the type argument.
        /// </summary>
        public static TimestampedData<T> FromValue<T>(T value, Duration creationUptime) => new TimestampedData<T>(value, creationUptime);

        /// <summary>
        /// Pairs the value with the frame's creation uptime.
        /// </summary>
        public static TimestampedData<T> ToTimestampedData<T>(this IFrame frame, T value) => FromValue(value, frame.CreationUptime);
    }
}
