/*
 * Wraps a decimal temperature reading in a value type so that arithmetic, comparison and
 * conversion keep the Celsius type. Values come in through the decimal constructor or the implicit
 * numeric conversions. The static prefix fields are ordinary Celsius values, such as 1000 for
 * Kilo, that the As* methods use as divisors. Every As* method goes through the Celsius-by-Celsius
 * division, which yields a plain decimal ratio. The IUnit members expose the same Value and symbol
 * to the generic helpers in UnitEx, which also produce the text for ToString. Equality, hashing
 * and ordering look only at Value.
 */
using System;

namespace Quanotia.Units
{
    public struct Celsius : IUnit, IEquatable<Celsius>, IComparable<Celsius>
    {
        /// <summary>
        /// UnitEx.ToString puts this symbol after the prefix letter, so a Value of 2500 prints as
        /// "2.5 kC".
        /// </summary>
        public const string Symbol = "C";

        /// <summary>
        /// Unit is the divisor that the parameterless As* methods use, so those methods return
        /// Value unscaled; the implicit int conversion below builds this field and the others.
        /// </summary>
        public static readonly Celsius Unit = 1;
        public static readonly Celsius Zero = 0;

        /// <summary>
        /// Each prefix field holds its multiplier as Value, so dividing by it rescales: a Value of
        /// 2500 with AsDecimal(Kilo) gives 2.5.
        /// </summary>
        public static readonly Celsius Tera = 1000000000000m;
        public static readonly Celsius Giga = 1000000000m;
        public static readonly Celsius Mega = 1000000m;
        public static readonly Celsius Kilo = 1000m;
        public static readonly Celsius Hecto = 100m;
        public static readonly Celsius Deca = 10m;
        public static readonly Celsius Deci = 0.1m;
        public static readonly Celsius Centi = 0.01m;
        public static readonly Celsius Milli = 0.001m;

        /// <summary>
        /// The setter is private, so after construction Value changes only through the explicit
        /// IUnit.Value setter; default(Celsius) has Value 0.
        /// </summary>
        public decimal Value { get; private set; }

        public Celsius(decimal value)
        {
            Value = value;
        }

        public override string ToString()
        {
            // Scaled values are shown with two decimals, because UnitEx.ToString is called with
            // its default.
            return UnitEx.ToString(this);
        }

        public Kelvin ToKelvin()
        {
            // The conversion comes from an explicit Celsius-to-Kelvin operator declared on Kelvin,
            // since Celsius declares none; this method adds nothing beyond the cast.
            return (Kelvin)this;
        }

        #region IUnit

        decimal IUnit.Value
        {
            get => Value;
            // Generic helpers such as UnitEx.AdditiveInverse and Average use this setter to create
            // a new T and assign its Value; on a boxed IUnit it changes only the boxed copy.
            set => Value = value;
        }

        string IUnit.Symbol => Symbol;

        #endregion

        #region Maths

        public static Celsius operator +(Celsius a)
        {
            return a;
        }

        public static Celsius operator -(Celsius a)
        {
            return new Celsius(-a.Value);
        }

        public static Celsius operator +(Celsius a, Celsius b)
        {
            return new Celsius(a.Value + b.Value);
        }

        public static Celsius operator -(Celsius a, Celsius b)
        {
            return new Celsius(a.Value - b.Value);
        }

        public static decimal operator /(Celsius a, Celsius b)
        {
            // The units cancel, so the result is a bare decimal ratio rather than a Celsius; every
            // As* conversion is built on it. A zero divisor throws DivideByZeroException.
            return a.Value / b.Value;
        }

        public static Celsius operator /(Celsius a, decimal b)
        {
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, byte b)
        {
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, sbyte b)
        {
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, ushort b)
        {
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, short b)
        {
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, int b)
        {
            // The int is widened to decimal, so a Value of 10 divided by 4 gives 2.5, not an
            // integer quotient.
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, uint b)
        {
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, long b)
        {
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, ulong b)
        {
            return new Celsius(a.Value / b);
        }

        public static Celsius operator /(Celsius a, float b)
        {
            // (decimal)b throws OverflowException for NaN, infinity or a magnitude beyond decimal,
            // and it keeps only about seven significant digits of a float.
            return new Celsius(a.Value / (decimal)b);
        }

        public static Celsius operator /(Celsius a, double b)
        {
            // The double-to-decimal cast throws OverflowException in the same cases and keeps
            // about fifteen significant digits.
            return new Celsius(a.Value / (decimal)b);
        }


        public static Celsius operator *(Celsius a, decimal value)
        {
            // Decimal multiplication is commutative, so both operand orders share the same body; a
            // product beyond decimal's range throws OverflowException.
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(decimal value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, byte value)
        {
            // Integer factors convert to decimal implicitly and exactly, so only the product
            // itself can overflow.
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(byte value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, sbyte value)
        {
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(sbyte value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, ushort value)
        {
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(ushort value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, short value)
        {
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(short value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, uint value)
        {
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(uint value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, int value)
        {
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(int value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, ulong value)
        {
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(ulong value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, long value)
        {
            return new Celsius(value * a.Value);
        }

        public static Celsius operator *(long value, Celsius a)
        {
            return new Celsius(value * a.Value);
        }


        public static Celsius operator *(Celsius a, float value)
        {
            // The float is converted before multiplying, so a NaN or infinite factor throws
            // OverflowException instead of giving a NaN result.
            return new Celsius((decimal)value * a.Value);
        }

        public static Celsius operator *(float value, Celsius a)
        {
            return new Celsius((decimal)value * a.Value);
        }


        public static Celsius operator *(Celsius a, double value)
        {
            return new Celsius((decimal)value * a.Value);
        }

        public static Celsius operator *(double value, Celsius a)
        {
            return new Celsius((decimal)value * a.Value);
        }


        public static bool operator ==(Celsius a, Celsius b)
        {
            // The decimal comparison is numeric, so 1.0 and 1.00 are equal even though their
            // scales differ.
            return a.Value == b.Value;
        }

        public static bool operator !=(Celsius a, Celsius b)
        {
            return a.Value != b.Value;
        }

        public static bool operator <(Celsius a, Celsius b)
        {
            return a.Value < b.Value;
        }

        public static bool operator <=(Celsius a, Celsius b)
        {
            return a.Value <= b.Value;
        }

        public static bool operator >(Celsius a, Celsius b)
        {
            return a.Value > b.Value;
        }

        public static bool operator >=(Celsius a, Celsius b)
        {
            return a.Value >= b.Value;
        }

        #endregion

        #region Conversion Conveniences

        public static implicit operator Celsius(decimal d)
        {
            // These implicit conversions let literals stand in for Celsius, as in the static
            // fields and in calls such as AsDecimal(Kilo).
            return new Celsius(d);
        }
        public static implicit operator Celsius(byte d)
        {
            return new Celsius(d);
        }
        public static implicit operator Celsius(sbyte d)
        {
            return new Celsius(d);
        }
        public static implicit operator Celsius(short d)
        {
            return new Celsius(d);
        }
        public static implicit operator Celsius(ushort d)
        {
            return new Celsius(d);
        }
        public static implicit operator Celsius(int d)
        {
            return new Celsius(d);
        }
        public static implicit operator Celsius(uint d)
        {
            return new Celsius(d);
        }
        public static implicit operator Celsius(long d)
        {
            return new Celsius(d);
        }
        public static implicit operator Celsius(ulong d)
        {
            return new Celsius(d);
        }
        public static implicit operator Celsius(float d)
        {
            // The float and double conversions throw OverflowException for NaN or infinity;
            // because they are implicit, that exception can surface at an ordinary assignment.
            return new Celsius((decimal)d);
        }
        public static implicit operator Celsius(double d)
        {
            return new Celsius((decimal)d);
        }


        public decimal AsDecimal()
        {
            // Dividing by Unit, which is 1, returns Value itself.
            return AsDecimal(Unit);
        }

        public double AsDouble()
        {
            return AsDouble(Unit);
        }

        public decimal AsDecimal(int precision)
        {
            // An int argument selects this overload: AsDecimal(5) reads 5 as a precision, not as a
            // unit of 5, because the exact int match beats the implicit conversion to Celsius.
            return AsDecimal(Unit, precision);
        }

        public double AsDouble(int precision)
        {
            return AsDouble(Unit, precision);
        }

        public long AsLong()
        {
            return AsLong(Unit);
        }

        public ulong AsULong()
        {
            return AsULong(Unit);
        }

        public int AsInt()
        {
            return AsInt(Unit);
        }

        public uint AsUInt()
        {
            return AsUInt(Unit);
        }

        public short AsShort()
        {
            return AsShort(Unit);
        }

        public ushort AsUShort()
        {
            return AsUShort(Unit);
        }

        public byte AsByte()
        {
            return AsByte(Unit);
        }

        public sbyte AsSByte()
        {
            return AsSByte(Unit);
        }


        public decimal AsDecimal(Celsius unit, int precision)
        {
            // The ratio is rounded with midpoints away from zero, and precision must be 0 to 28 or
            // decimal.Round throws. Example: Value 2500, unit Kilo, precision 0 gives 2.5, which
            // rounds to 3.
            return decimal.Round(this / unit, precision, MidpointRounding.AwayFromZero);
        }

        public double AsDouble(Celsius unit, int precision)
        {
            // Rounding happens in double after the conversion, and Math.Round accepts only
            // precisions 0 to 15.
            return Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);
        }

        public decimal AsDecimal(Celsius unit)
        {
            return this / unit;
        }

        public double AsDouble(Celsius unit)
        {
            return (double)(this / unit);
        }

        public long AsLong(Celsius unit)
        {
            // The explicit decimal cast truncates toward zero and throws OverflowException outside
            // long's range, so 2999 / Kilo gives 2.999 and the method returns 2.
            return (long)(this / unit);
        }

        public ulong AsULong(Celsius unit)
        {
            // Truncation happens before the range check, so a ratio of -0.5 gives 0 while -1
            // throws OverflowException.
            return (ulong)(this / unit);
        }

        public int AsInt(Celsius unit)
        {
            return (int)(this / unit);
        }

        public uint AsUInt(Celsius unit)
        {
            return (uint)(this / unit);
        }

        public short AsShort(Celsius unit)
        {
            return (short)(this / unit);
        }

        public ushort AsUShort(Celsius unit)
        {
            return (ushort)(this / unit);
        }

        public byte AsByte(Celsius unit)
        {
            // The truncated ratio must fall within 0 to 255, or the cast throws OverflowException.
            return (byte)(this / unit);
        }

        public sbyte AsSByte(Celsius unit)
        {
            return (sbyte)(this / unit);
        }

        public double AsDouble(string pName, Celsius unit)
        {
            try
            {
                // Only OverflowException is caught here and rethrown with pName and both values
                // formatted through ToString; a DivideByZeroException from a zero unit passes
                // through unchanged.
                return (double)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to double.");
            }
        }

        public long AsLong(string pName, Celsius unit)
        {
            try
            {
                // Same pattern as above: a ratio outside long's range turns into a message that
                // names pName.
                return (long)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to long.");
            }
        }

        public ulong AsULong(string pName, Celsius unit)
        {
            try
            {
                return (ulong)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to ulong.");
            }
        }

        public int AsInt(string pName, Celsius unit)
        {
            try
            {
                return (int)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to int.");
            }
        }

        public uint AsUInt(string pName, Celsius unit)
        {
            try
            {
                return (uint)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to uint.");
            }
        }

        public short AsShort(string pName, Celsius unit)
        {
            try
            {
                return (short)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to short.");
            }
        }

        public ushort AsUShort(string pName, Celsius unit)
        {
            try
            {
                return (ushort)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to ushort.");
            }
        }

        public byte AsByte(string pName, Celsius unit)
        {
            try
            {
                return (byte)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to byte.");
            }
        }

        public sbyte AsSByte(string pName, Celsius unit)
        {
            try
            {
                return (sbyte)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException($"Can't convert {pName}: {this} / {unit} to sbyte.");
            }
        }

        #endregion

        #region IEquatable/IComparable surrogates

        public override bool Equals(object obj)
        {
            if (!(obj is Celsius))
            {
                return false;
            }

            // The is test fails for null and for any other boxed type, so both return false before
            // the cast.
            return Equals((Celsius)obj); // use strongly typed member
        }

        public bool Equals(Celsius obj)
        {
            return Value == obj.Value;
        }

        public override int GetHashCode()
        {
            // Decimal hashing agrees with ==, so equal values with different scales, such as 1.0
            // and 1.00, hash alike.
            return Value.GetHashCode();
        }

        public int CompareTo(Celsius other)
        {
            // Ordering matches the comparison operators, because both look only at Value.
            return Value.CompareTo(other.Value);
        }

        #endregion
    }
}
