/*
 * Stores a frequency as one decimal number of hertz and lets callers do arithmetic, comparison and
 * conversion on it without leaving decimal. Numbers of any built-in numeric type become a
 * Frequency through the implicit conversions. The prefix constants such as Kilo or Milli are
 * ordinary Frequency values that act as scales. Every As* method first divides this value by a
 * scale using the Frequency-by-Frequency division, which yields a plain decimal ratio, then casts
 * or rounds that ratio. Equality, hashing and ordering all read Value alone.
 */
using System;
using Quanotia.Units.Extensions;

namespace Quanotia.Units
{
    public struct Frequency : IUnit, IEquatable<Frequency>, IComparable<Frequency>
    {
        public const string Symbol = "Hz";
        /// <summary>
        /// Unit is the scale the As* overloads without a unit divide by; a ratio to 1 Hz is the
        /// hertz count itself.
        /// </summary>
        public static readonly Frequency Unit = 1;
        public static readonly Frequency Zero = 0;
        /// <summary>
        /// The long operand is needed because 10^12 exceeds int.MaxValue (2147483647), so the same
        /// product in int would be a compile-time overflow; Giga's 10^9 still fits in int.
        /// </summary>
        public static readonly Frequency Tera = 1000L * 1000 * 1000 * 1000;
        public static readonly Frequency Giga = 1000 * 1000 * 1000;
        public static readonly Frequency Mega = 1000 * 1000;
        public static readonly Frequency Kilo = 1000;
        public static readonly Frequency Hecto = 100;
        public static readonly Frequency Deca = 10;
        /// <summary>
        /// The M suffix makes these exact decimal constants that go through the decimal implicit
        /// operator, not the double one.
        /// </summary>
        public static readonly Frequency Deci = 0.1M;
        public static readonly Frequency Centi = 0.01M;
        public static readonly Frequency Milli = 0.001M;
        /// <summary>
        /// The interface setter can replace Value although the public setter is private; a
        /// Frequency converted to IUnit is boxed, so assigning there changes the box, not the
        /// original variable.
        /// </summary>
        decimal IUnit.Value { get => Value; set => Value = value; }
        string IUnit.Symbol => Symbol;
        public decimal Value {get; private set;}

        /// <summary>
        /// Chaining to this() zero-initialises the struct, so the auto-property's backing field is
        /// definitely assigned before Value is set, as struct constructors require.
        /// </summary>
        public Frequency(decimal value) : this()
        {
            Value = value;
        }
        public override string ToString()
        {
            return this.ToString(2);
        }
        public static Frequency operator +(Frequency a) => a;
        public static Frequency operator -(Frequency a) => new Frequency(-a.Value);
        public static Frequency operator +(Frequency a, Frequency b)
            => new Frequency(a.Value + b.Value);
        public static Frequency operator -(Frequency a, Frequency b)
            => new Frequency(a.Value - b.Value);
        /// <summary>
        /// Dividing two frequencies cancels the unit and gives a decimal ratio, e.g. 2500 Hz / Kilo
        /// = 2.5; every As* method builds on this. A zero divisor throws DivideByZeroException, and
        /// a quotient beyond decimal range throws OverflowException.
        /// </summary>
        public static decimal operator /(Frequency a, Frequency b)
            => a.Value / b.Value;
        /// <summary>
        /// Scalar division keeps the unit; integer divisors widen to decimal without loss, and a
        /// zero divisor of any type throws DivideByZeroException.
        /// </summary>
        public static Frequency operator /(Frequency a, decimal b)
            => new Frequency(a.Value / b);
        public static Frequency operator /(Frequency a, byte b)
            => new Frequency(a.Value / b);
        public static Frequency operator /(Frequency a, sbyte b)
            => new Frequency(a.Value / b);
        public static Frequency operator /(Frequency a, ushort b)
            => new Frequency(a.Value / b);
        public static Frequency operator /(Frequency a, short b)
            => new Frequency(a.Value / b);
        public static Frequency operator /(Frequency a, int b)
            => new Frequency(a.Value / b);
        public static Frequency operator /(Frequency a, uint b)
            => new Frequency(a.Value / b);
        public static Frequency operator /(Frequency a, long b)
            => new Frequency(a.Value / b);
        public static Frequency operator /(Frequency a, ulong b)
            => new Frequency(a.Value / b);
        /// <summary>
        /// Floating divisors are cast to decimal first, which throws OverflowException for NaN,
        /// infinity or magnitudes beyond decimal range, and keeps only about 7 (float) or 15
        /// (double) significant digits.
        /// </summary>
        public static Frequency operator /(Frequency a, float b)
            => new Frequency(a.Value / (decimal)b);
        public static Frequency operator /(Frequency a, double b)
            => new Frequency(a.Value / (decimal)b);
        /// <summary>
        /// Each product is computed in decimal and throws OverflowException instead of wrapping
        /// past decimal range; both operand orders are declared so the scalar may stand on either
        /// side.
        /// </summary>
        public static Frequency operator *(Frequency a, decimal value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(decimal value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, byte value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(byte value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, sbyte value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(sbyte value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, ushort value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(ushort value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, short value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(short value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, uint value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(uint value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, int value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(int value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, ulong value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(ulong value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, long value)
            => new Frequency(value * a.Value);
        public static Frequency operator *(long value, Frequency a)
            => new Frequency(value * a.Value);
        public static Frequency operator *(Frequency a, float value)
            => new Frequency((decimal)value * a.Value);
        public static Frequency operator *(float value, Frequency a)
            => new Frequency((decimal)value * a.Value);
        public static Frequency operator *(Frequency a, double value)
            => new Frequency((decimal)value * a.Value);
        public static Frequency operator *(double value, Frequency a)
            => new Frequency((decimal)value * a.Value);

        /// <summary>
        /// Comparisons use decimal's numeric comparison, which ignores scale, so 1.0 Hz == 1.00 Hz
        /// is true.
        /// </summary>
        public static bool operator == (Frequency a, Frequency b)
            => a.Value == b.Value;
        public static bool operator != (Frequency a, Frequency b)
            => a.Value != b.Value;
        public static bool operator < (Frequency a, Frequency b)
            => a.Value < b.Value;
        public static bool operator <= (Frequency a, Frequency b)
            => a.Value <= b.Value;
        public static bool operator > (Frequency a, Frequency b)
            => a.Value > b.Value;
        public static bool operator >= (Frequency a, Frequency b)
            => a.Value >= b.Value;

        /// <summary>
        /// These conversions let plain numbers stand wherever a Frequency is expected, e.g. f + 5
        /// becomes f + new Frequency(5) and f &gt; 100 compares against 100 Hz; integer sources
        /// convert exactly.
        /// </summary>
        public static implicit operator Frequency(decimal d)
        {
            return new Frequency(d);
        }

        public static implicit operator Frequency(byte d)
        {
            return new Frequency(d);
        }

        public static implicit operator Frequency(sbyte d)
        {
            return new Frequency(d);
        }

        public static implicit operator Frequency(short d)
        {
            return new Frequency(d);
        }

        public static implicit operator Frequency(ushort d)
        {
            return new Frequency(d);
        }

        public static implicit operator Frequency(int d)
        {
            return new Frequency(d);
        }

        public static implicit operator Frequency(uint d)
        {
            return new Frequency(d);
        }

        public static implicit operator Frequency(long d)
        {
            return new Frequency(d);
        }

        public static implicit operator Frequency(ulong d)
        {
            return new Frequency(d);
        }

        /// <summary>
        /// Unlike the integer sources, this cast can throw OverflowException (NaN, infinity, too
        /// large) and rounds, e.g. 0.1f arrives as 0.1.
        /// </summary>
        public static implicit operator Frequency(float d)
        {
            return new Frequency((decimal)d);
        }

        public static implicit operator Frequency(double d)
        {
            return new Frequency((decimal)d);
        }

        /// <summary>
        /// These overloads forward with Unit as the scale, so they return the hertz value itself,
        /// only cast or rounded.
        /// </summary>
        public decimal AsDecimal() => AsDecimal(Unit);
        public double AsDouble() => AsDouble(Unit);
        public decimal AsDecimal(int precision) => AsDecimal(Unit, precision);
        public double AsDouble(int precision) => AsDouble(Unit, precision);

        /// <summary>
        /// Integer results come from an explicit decimal cast that truncates toward zero: -2500 Hz
        /// with AsInt(Kilo) gives -2.5 and then -2.
        /// </summary>
        public long AsLong() => AsLong(Unit);
        public ulong AsULong() => AsULong(Unit);
        public int AsInt() => AsInt(Unit);
        public uint AsUInt() => AsUInt(Unit);
        public short AsShort() => AsShort(Unit);
        public ushort AsUShort() => AsUShort(Unit);
        public byte AsByte() => AsByte(Unit);
        public sbyte AsSByte() => AsSByte(Unit);

        /// <summary>
        /// Midpoints round away from zero, so 2500 Hz with Kilo and precision 0 gives 3 rather than
        /// banker's 2; decimal.Round throws ArgumentOutOfRangeException for precision outside 0 to
        /// 28.
        /// </summary>
        public decimal AsDecimal(Frequency unit, int precision) => decimal.Round(this / unit, precision, MidpointRounding.AwayFromZero);
        /// <summary>
        /// The ratio becomes a double before rounding, so ties are judged on the binary value, and
        /// Math.Round accepts only precision 0 to 15.
        /// </summary>
        public double AsDouble(Frequency unit, int precision) => Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);

        public decimal AsDecimal(Frequency unit) => this / unit;
        public double AsDouble(Frequency unit) => (double)(this / unit);

        /// <summary>
        /// A truncated ratio outside the target type's range throws OverflowException, e.g. 300 Hz
        /// in AsByte(Unit) or -1 Hz in AsUInt(Unit).
        /// </summary>
        public long AsLong(Frequency unit) => (long)(this / unit);
        public ulong AsULong(Frequency unit) => (ulong)(this / unit);
        public int AsInt(Frequency unit) => (int)(this / unit);
        public uint AsUInt(Frequency unit) => (uint)(this / unit);
        public short AsShort(Frequency unit) => (short)(this / unit);
        public ushort AsUShort(Frequency unit) => (ushort)(this / unit);
        public byte AsByte(Frequency unit) => (byte)(this / unit);
        public sbyte AsSByte(Frequency unit) => (sbyte)(this / unit);

        /// <summary>
        /// The named overloads repeat the plain conversion but catch an OverflowException from the
        /// division or the cast and throw a new one naming pName and both operands; the first
        /// exception is not attached as InnerException, and DivideByZeroException passes through
        /// unchanged.
        /// </summary>
        public double AsDouble(string pName, Frequency unit)
        {
            try
            {
                return (double)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to double.", pName, this, unit));
            }
        }

        public long AsLong(string pName, Frequency unit)
        {
            try
            {
                return (long)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to long.", pName, this, unit));
            }
        }

        public ulong AsULong(string pName, Frequency unit)
        {
            try
            {
                return (ulong)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to ulong.", pName, this, unit));
            }
        }

        public int AsInt(string pName, Frequency unit)
        {
            try
            {
                return (int)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to int.", pName, this, unit));
            }
        }

        public uint AsUInt(string pName, Frequency unit)
        {
            try
            {
                return (uint)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to uint.", pName, this, unit));
            }
        }

        public short AsShort(string pName, Frequency unit)
        {
            try
            {
                return (short)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to short.", pName, this, unit));
            }
        }

        public ushort AsUShort(string pName, Frequency unit)
        {
            try
            {
                return (ushort)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to ushort.", pName, this, unit));
            }
        }

        public byte AsByte(string pName, Frequency unit)
        {
            try
            {
                return (byte)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to byte.", pName, this, unit));
            }
        }

        public sbyte AsSByte(string pName, Frequency unit)
        {
            try
            {
                return (sbyte)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to sbyte.", pName, this, unit));
            }
        }

        /// <summary>
        /// The test parses as (obj is Frequency) == false, so null or any other type, a Volt with
        /// the same Value included, returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Frequency == false)
                return false;
            return Equals((Frequency)obj);
        }

        public bool Equals(Frequency obj)
        {
            return this.Value == obj.Value;
        }

        /// <summary>
        /// Hashes only Value, the same field Equals and == compare.
        /// </summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Orders by Value only, consistent with the relational operators.
        /// </summary>
        public int CompareTo(Frequency other)
        {
            return Value.CompareTo(other.Value);
        }
    }
}
