/*
 * Converts nullable Volt, Ampere, Watt, WattHour and Capacity values into nullable plain numbers
 * by dividing each value by a unit quantity of the same type. Every type gets the same twelve
 * extension methods: rounded and unrounded decimal and double forms, and eight integral forms that
 * cast the ratio. Each method checks HasValue first, so a null input returns null without dividing
 * or looking at the unit. The methods share no state, and each call stands alone.
 */
namespace Quanotia.Units
{
    /// <summary>
    /// These extend the Nullable form of each quantity. C# does not apply the nullable wrapping
    /// conversion to an extension receiver, so a plain Volt does not bind to them as extensions. It
    /// must be cast to Volt? or passed to the static method directly.
    /// </summary>
    public static class UnitNullable
    {
        /// <summary>
        /// Divides first, then rounds the decimal ratio to precision places with midpoints away
        /// from zero. A ratio of 2.345 at precision 2 gives 2.35, and -2.345 gives -2.35, where
        /// decimal.Round's default banker's rounding would give 2.34. A precision outside 0 to 28
        /// makes decimal.Round throw ArgumentOutOfRangeException.
        /// </summary>
        public static decimal? AsDecimal(this Volt? volt, Volt unit, int precision)
        {
            return volt.HasValue ? decimal.Round(volt.Value / unit, precision, System.MidpointRounding.AwayFromZero) : (decimal?) null;
        }

        /// <summary>
        /// The ratio is converted to double before rounding, so a decimal midpoint such as 2.345
        /// may not be exact in binary and can round either way. Math.Round accepts only 0 to 15
        /// digits and throws ArgumentOutOfRangeException otherwise.
        /// </summary>
        public static double? AsDouble(this Volt? volt, Volt unit, int precision)
        {
            return volt.HasValue ? System.Math.Round((double) (volt.Value / unit), precision, System.MidpointRounding.AwayFromZero) : (double?) null;
        }

        /// <summary>
        /// Returns the ratio as the division yields it, with no rounding, so every digit the
        /// division produces is kept.
        /// </summary>
        public static decimal? AsDecimal(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? volt.Value / unit : (decimal?) null;
        }

        /// <summary>
        /// The explicit cast to double can drop digits that the decimal form of the same ratio
        /// keeps.
        /// </summary>
        public static double? AsDouble(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (double) (volt.Value / unit) : (double?) null;
        }

        /// <summary>
        /// The integral forms cast the ratio directly and truncate toward zero rather than
        /// rounding. A ratio of 2.7 gives 2 and -2.7 gives -2. The rounded forms with precision 0
        /// give 3 and -3 instead.
        /// </summary>
        public static long? AsLong(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (long) (volt.Value / unit) : (long?) null;
        }

        /// <summary>
        /// A negative ratio between -1 and 0 truncates to 0 and fits, but any ratio of -1 or below
        /// lies outside ulong's range.
        /// </summary>
        public static ulong? AsULong(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (ulong) (volt.Value / unit) : (ulong?) null;
        }
        
        public static int? AsInt(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (int) (volt.Value / unit) : (int?) null;
        }

        public static uint? AsUInt(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (uint) (volt.Value / unit) : (uint?) null;
        }
        
        /// <summary>
        /// Narrow targets suit only ratios known to be small. short holds -32768 to 32767, so a
        /// ratio of 40000 does not fit.
        /// </summary>
        public static short? AsShort(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (short) (volt.Value / unit) : (short?) null;
        }

        public static ushort? AsUShort(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (ushort) (volt.Value / unit) : (ushort?) null;
        }
        
        public static byte? AsByte(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (byte) (volt.Value / unit) : (byte?) null;
        }

        public static sbyte? AsSByte(this Volt? volt, Volt unit)
        {
            return volt.HasValue ? (sbyte) (volt.Value / unit) : (sbyte?) null;
        }

        /// <summary>
        /// The Ampere block repeats the Volt block member for member. A change to rounding or null
        /// handling in one block must be copied to all five to keep the quantities consistent.
        /// </summary>
        public static decimal? AsDecimal(this Ampere? ampere, Ampere unit, int precision)
        {
            return ampere.HasValue ? decimal.Round(ampere.Value / unit, precision, System.MidpointRounding.AwayFromZero) : (decimal?) null;
        }

        public static double? AsDouble(this Ampere? ampere, Ampere unit, int precision)
        {
            return ampere.HasValue ? System.Math.Round((double) (ampere.Value / unit), precision, System.MidpointRounding.AwayFromZero) : (double?) null;
        }

        public static decimal? AsDecimal(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? ampere.Value / unit : (decimal?) null;
        }

        public static double? AsDouble(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (double) (ampere.Value / unit) : (double?) null;
        }

        public static long? AsLong(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (long) (ampere.Value / unit) : (long?) null;
        }

        public static ulong? AsULong(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (ulong) (ampere.Value / unit) : (ulong?) null;
        }
        
        /// <summary>
        /// Truncation applies here too: a ratio of 12.99 gives 12, not 13.
        /// </summary>
        public static int? AsInt(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (int) (ampere.Value / unit) : (int?) null;
        }

        public static uint? AsUInt(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (uint) (ampere.Value / unit) : (uint?) null;
        }
        
        public static short? AsShort(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (short) (ampere.Value / unit) : (short?) null;
        }

        public static ushort? AsUShort(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (ushort) (ampere.Value / unit) : (ushort?) null;
        }
        
        public static byte? AsByte(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (byte) (ampere.Value / unit) : (byte?) null;
        }

        public static sbyte? AsSByte(this Ampere? ampere, Ampere unit)
        {
            return ampere.HasValue ? (sbyte) (ampere.Value / unit) : (sbyte?) null;
        }

        /// <summary>
        /// Rounding applies to the ratio, not to the inputs. A ratio of 0.125 at precision 2
        /// becomes 0.13 because the midpoint goes away from zero.
        /// </summary>
        public static decimal? AsDecimal(this Watt? watt, Watt unit, int precision)
        {
            return watt.HasValue ? decimal.Round(watt.Value / unit, precision, System.MidpointRounding.AwayFromZero) : (decimal?) null;
        }

        public static double? AsDouble(this Watt? watt, Watt unit, int precision)
        {
            return watt.HasValue ? System.Math.Round((double) (watt.Value / unit), precision, System.MidpointRounding.AwayFromZero) : (double?) null;
        }

        public static decimal? AsDecimal(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? watt.Value / unit : (decimal?) null;
        }

        public static double? AsDouble(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (double) (watt.Value / unit) : (double?) null;
        }

        public static long? AsLong(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (long) (watt.Value / unit) : (long?) null;
        }

        public static ulong? AsULong(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (ulong) (watt.Value / unit) : (ulong?) null;
        }

        public static int? AsInt(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (int) (watt.Value / unit) : (int?) null;
        }

        public static uint? AsUInt(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (uint) (watt.Value / unit) : (uint?) null;
        }

        public static short? AsShort(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (short) (watt.Value / unit) : (short?) null;
        }

        public static ushort? AsUShort(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (ushort) (watt.Value / unit) : (ushort?) null;
        }

        /// <summary>
        /// byte holds 0 to 255, so a ratio of 300 or any ratio of -1 or below cannot be
        /// represented.
        /// </summary>
        public static byte? AsByte(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (byte) (watt.Value / unit) : (byte?) null;
        }

        public static sbyte? AsSByte(this Watt? watt, Watt unit)
        {
            return watt.HasValue ? (sbyte) (watt.Value / unit) : (sbyte?) null;
        }
        
        /// <summary>
        /// Precision 0 rounds to a whole number with midpoints away from zero: 2.5 gives 3 and -2.5
        /// gives -3, where AsInt would give 2 and -2.
        /// </summary>
        public static decimal? AsDecimal(this WattHour? wattHour, WattHour unit, int precision)
        {
            return wattHour.HasValue ? decimal.Round(wattHour.Value / unit, precision, System.MidpointRounding.AwayFromZero) : (decimal?) null;
        }

        public static double? AsDouble(this WattHour? wattHour, WattHour unit, int precision)
        {
            return wattHour.HasValue ? System.Math.Round((double) (wattHour.Value / unit), precision, System.MidpointRounding.AwayFromZero) : (double?) null;
        }

        public static decimal? AsDecimal(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? wattHour.Value / unit : (decimal?) null;
        }

        public static double? AsDouble(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (double) (wattHour.Value / unit) : (double?) null;
        }

        public static long? AsLong(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (long) (wattHour.Value / unit) : (long?) null;
        }

        /// <summary>
        /// As with the other unsigned forms, a negative ratio of -1 or below falls outside ulong's
        /// range, while -0.9 truncates to 0.
        /// </summary>
        public static ulong? AsULong(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (ulong) (wattHour.Value / unit) : (ulong?) null;
        }

        public static int? AsInt(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (int) (wattHour.Value / unit) : (int?) null;
        }

        public static uint? AsUInt(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (uint) (wattHour.Value / unit) : (uint?) null;
        }

        public static short? AsShort(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (short) (wattHour.Value / unit) : (short?) null;
        }

        public static ushort? AsUShort(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (ushort) (wattHour.Value / unit) : (ushort?) null;
        }

        public static byte? AsByte(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (byte) (wattHour.Value / unit) : (byte?) null;
        }

        public static sbyte? AsSByte(this WattHour? wattHour, WattHour unit)
        {
            return wattHour.HasValue ? (sbyte) (wattHour.Value / unit) : (sbyte?) null;
        }
        
        /// <summary>
        /// Null short-circuits before Round runs. A Capacity? with no value returns null even when
        /// precision is outside the accepted range, so an invalid precision surfaces only once a
        /// value is present.
        /// </summary>
        public static decimal? AsDecimal(this Capacity? capacity, Capacity unit, int precision)
        {
            return capacity.HasValue ? decimal.Round(capacity.Value / unit, precision, System.MidpointRounding.AwayFromZero) : (decimal?) null;
        }

        public static double? AsDouble(this Capacity? capacity, Capacity unit, int precision)
        {
            return capacity.HasValue ? System.Math.Round((double) (capacity.Value / unit), precision, System.MidpointRounding.AwayFromZero) : (double?) null;
        }

        public static decimal? AsDecimal(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? capacity.Value / unit : (decimal?) null;
        }

        public static double? AsDouble(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? (double) (capacity.Value / unit) : (double?) null;
        }

        public static long? AsLong(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? (long) (capacity.Value / unit) : (long?) null;
        }

        public static ulong? AsULong(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? (ulong) (capacity.Value / unit) : (ulong?) null;
        }

        public static int? AsInt(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? (int) (capacity.Value / unit) : (int?) null;
        }

        public static uint? AsUInt(this Capacity? capacity, Capacity unit)
        {
            // uint holds 0 to 4294967295. Negative ratios of -1 or below, and ratios past that
            // maximum, fall outside the range.
            return capacity.HasValue ? (uint) (capacity.Value / unit) : (uint?) null;
        }

        public static short? AsShort(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? (short) (capacity.Value / unit) : (short?) null;
        }

        public static ushort? AsUShort(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? (ushort) (capacity.Value / unit) : (ushort?) null;
        }

        public static byte? AsByte(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? (byte) (capacity.Value / unit) : (byte?) null;
        }

        /// <summary>
        /// sbyte holds -128 to 127, the narrowest signed target here, so a ratio of 200 or -200
        /// does not fit.
        /// </summary>
        public static sbyte? AsSByte(this Capacity? capacity, Capacity unit)
        {
            return capacity.HasValue ? (sbyte) (capacity.Value / unit) : (sbyte?) null;
        }
    }
}
