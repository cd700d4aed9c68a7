/*
 * Decimal scale constants, and extension methods that express a decimal as a count of a given
 * scale; DecimalUnit holds a single constant.
 */
namespace Quanotia.Units
{
    public static class Percentage
    {
        /// <summary>
        /// Several constants share a value, for example _1 and One are both 0.01, so either
        /// spelling gives the same scaling.
        /// </summary>
        public const decimal _1 = 0.01m;
        public const decimal _01 = 0.001m;
        public const decimal _001 = 0.0001m;
        public const decimal Ten = 0.1m;
        public const decimal One = 0.01m;
        public const decimal Tenth = 0.001m;
        public const decimal Hundredth = 0.0001m;
        public const decimal Thousandth = 0.00001m;

        public static short AsShort(this decimal value, decimal unit)
        {
            // The method divides and then casts, truncating toward zero, so
            // 0.1234m.AsShort(Percentage.Hundredth) gives 1234. A result outside short's range
            // throws OverflowException, and a zero unit throws DivideByZeroException.
            return (short)(value / unit);
        }

        public static ushort AsUShort(this decimal value, decimal unit)
        {
            return (ushort)(value / unit);
        }

        public static byte AsByte(this decimal value, decimal unit)
        {
            // The truncated quotient must fall within 0 to 255, or the cast throws
            // OverflowException.
            return (byte)(value / unit);
        }

        public static double AsDouble(this decimal value, decimal unit)
        {
            return (double)(value / unit);
        }

        public static decimal AsDecimal(this decimal value, decimal unit)
        {
            return value / unit;
        }
    }

    public static class DecimalUnit
    {
        public const decimal _01 = 0.1m;
    }
}
