/*
 * Represents an electric current as a decimal number of amperes, with SI-prefix constants that
 * serve both as ready-made values and as the unit argument of the As* accessors. Arithmetic,
 * comparison, equality and hashing all act on the single Value, while the mixed operators yield
 * Capacity (current times hours) and Watt (current times voltage). Implicit conversions from
 * decimal, float, double and the eight fixed-size integer types let bare numbers stand in for
 * currents. Every As* accessor goes through the Ampere-by-Ampere division, so a zero unit throws
 * DivideByZeroException and decimal overflow throws OverflowException, which the pName overloads
 * rewrap with a message.
 */
using System;
using Newtonsoft.Json;

namespace Quanotia.Units
{
    /// <summary>
    /// A value type holding one decimal; default(Ampere) has Value 0 and so equals Zero.
    /// </summary>
    public struct Ampere : IUnit, IEquatable<Ampere>, IComparable<Ampere>
    {
        public const string Symbol = "A";
        public const string Abbreviation = Symbol;
        /// <summary>
        /// Unit (1 A) is the divisor the parameterless As* accessors pass, so they return Value
        /// itself; the prefix fields are divisors for the other overloads, e.g. new
        /// Ampere(1500).AsDecimal(Kilo) is 1.5.
        /// </summary>
        public static readonly Ampere Unit = 1M;
        public static readonly Ampere Zero = 0M;
        public static readonly Ampere Tera = 1000000000000M;
        public static readonly Ampere Giga = 1000000000M;
        public static readonly Ampere Mega = 1000000M;
        public static readonly Ampere Kilo = 1000M;
        public static readonly Ampere Hecto = 100M;
        public static readonly Ampere Deca = 10M;
        /// <summary>
        /// The fractional prefixes call the constructor directly; the whole-number ones above go
        /// through the implicit decimal conversion, which builds the same kind of value.
        /// </summary>
        public static readonly Ampere Deci = new Ampere(0.1M);
        public static readonly Ampere Centi = new Ampere(0.01M);
        public static readonly Ampere Milli = new Ampere(0.001M);

        #region IUnit

        /// <summary>
        /// Explicit IUnit members; since Ampere is a struct, setting Value through an IUnit
        /// reference changes only that boxed copy, not the variable it was boxed from.
        /// </summary>
        decimal IUnit.Value { get => Value; set => Value = value; }

        string IUnit.Symbol { get => "A"; }

        #endregion IUnit

        /// <summary>
        /// Capacity is the current multiplied by the duration in hours; this operand order simply
        /// swaps and reuses the overload below.
        /// </summary>
        public static Capacity operator*(TimeSpan ts, Ampere i)
        {
            return i * ts;
        }

        public static Capacity operator*(Ampere i, TimeSpan ts)
        {
            // e.g. 2 A over 90 minutes: TotalHours is 1.5, so the Capacity value is 3. A negative
            // TimeSpan gives a negative Capacity.
            return new Capacity(i.Value * (decimal) ts.TotalHours);
        }

        public static Watt operator*(Ampere i, Volt v)
        {
            // Power is the plain product of both values, e.g. 230 V and 2 A give a Watt of 460;
            // the Ampere-first order delegates to the Volt-first one.
            return v * i;
        }

        public static Watt operator*(Volt v, Ampere i)
        {
            return new Watt(v.Value * i.Value);
        }


        /// <summary>
        /// The only state; every operator, comparison, hash and accessor reads it.
        /// </summary>
        public decimal Value { get; private set; }

        // Constructors 
        public Ampere(decimal value)
        {
            this.Value = value;
        }

        // ToString
        public override string ToString()
        {
            // string.Format in the pName accessors calls this, so their overflow messages show
            // values in the form UnitEx.ToString produces.
            return UnitEx.ToString(this, 2);
        }

        #region Numeric operators

        // With Ampere unit

        public static Ampere operator +(Ampere a)
        {
            return a;
        }

        public static Ampere operator -(Ampere a)
        {
            return new Ampere(-a.Value);
        }

        /// <summary>
        /// decimal addition and subtraction are always checked, so a result beyond decimal's range
        /// throws OverflowException rather than wrapping.
        /// </summary>
        public static Ampere operator +(Ampere a, Ampere b)
        {
            return new Ampere(a.Value + b.Value);
        }

        public static Ampere operator -(Ampere a, Ampere b)
        {
            return new Ampere(a.Value - b.Value);
        }

        #region Divison Operators

        /// <summary>
        /// A ratio of two currents, so the units cancel and a plain decimal comes back, e.g. 3 A /
        /// 1.5 A = 2. A zero divisor throws DivideByZeroException. All As* accessors rely on this
        /// operator.
        /// </summary>
        public static decimal operator /(Ampere a, Ampere b)
        {
            return a.Value / b.Value;
        }


        /// <summary>
        /// Scales the current by a dimensionless divisor; the integer overloads below widen the
        /// divisor to decimal implicitly, and any zero divisor throws DivideByZeroException.
        /// </summary>
        public static Ampere operator /(Ampere a, decimal b)
        {
            return new Ampere(a.Value / b);
        }

        public static Ampere operator /(Ampere a, byte b)
        {
            return new Ampere(a.Value / b);
        }

        public static Ampere operator /(Ampere a, sbyte b)
        {
            return new Ampere(a.Value / b);
        }

        public static Ampere operator /(Ampere a, ushort b)
        {
            return new Ampere(a.Value / b);
        }

        public static Ampere operator /(Ampere a, short b)
        {
            return new Ampere(a.Value / b);
        }

        public static Ampere operator /(Ampere a, int b)
        {
            return new Ampere(a.Value / b);
        }

        public static Ampere operator /(Ampere a, uint b)
        {
            return new Ampere(a.Value / b);
        }

        public static Ampere operator /(Ampere a, long b)
        {
            return new Ampere(a.Value / b);
        }

        public static Ampere operator /(Ampere a, ulong b)
        {
            return new Ampere(a.Value / b);
        }

        /// <summary>
        /// float and double divisors are cast to decimal first, and the cast throws
        /// OverflowException for NaN, infinity or a magnitude beyond decimal's range.
        /// </summary>
        public static Ampere operator /(Ampere a, float b)
        {
            return new Ampere(a.Value / (decimal) b);
        }

        public static Ampere operator /(Ampere a, double b)
        {
            return new Ampere(a.Value / (decimal) b);
        }

        #endregion Divison Operators

        #region Multiplication Operators

        /// <summary>
        /// Scaling by a number keeps the unit; each numeric type has both operand orders so the
        /// number may sit on either side. A product beyond decimal's range throws
        /// OverflowException.
        /// </summary>
        public static Ampere operator *(Ampere a, decimal value)
        {
            return new Ampere(value * a.Value );
        }

        public static Ampere operator *(decimal value, Ampere a)
        {
            return new Ampere(value * a.Value);
        }

        public static Ampere operator *(Ampere a, byte value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(byte value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(Ampere a, sbyte value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(sbyte value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(Ampere a, ushort value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(ushort value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(Ampere a, short value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(short value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(Ampere a, uint value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(uint value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(Ampere a, int value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(int value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(Ampere a, ulong value)
        {
            // ulong converts to decimal implicitly, so without a cast this still forms the same
            // decimal product as the other overloads.
            return new Ampere(value * a.Value);
        }
      
        public static Ampere operator *(ulong value, Ampere a)
        {
            return new Ampere(value * a.Value);
        }

        public static Ampere operator *(Ampere a, long value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(long value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        /// <summary>
        /// As with division, float and double are cast to decimal before multiplying, so NaN or
        /// infinity throws OverflowException.
        /// </summary>
        public static Ampere operator *(Ampere a, float value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(float value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(Ampere a, double value)
        {
            return new Ampere((decimal)value * a.Value);
        }

        public static Ampere operator *(double value, Ampere a)
        {
            return new Ampere((decimal)value * a.Value);
        }

        #endregion Multiplication Operators

        #region Comparison operators

        /// <summary>
        /// Comparisons follow decimal semantics, so trailing zeros do not matter: 1.0 A == 1.00 A
        /// is true.
        /// </summary>
        public static bool operator ==(Ampere a, Ampere b)
        {
            return a.Value == b.Value;
        }

        public static bool operator !=(Ampere a, Ampere b)
        {
            return a.Value != b.Value;
        }

        public static bool operator <(Ampere a, Ampere b)
        {
            return a.Value < b.Value;
        }

        public static bool operator <=(Ampere a, Ampere b)
        {
            return a.Value <= b.Value;
        }

        public static bool operator >(Ampere a, Ampere b)
        {
            return a.Value > b.Value;
        }

        public static bool operator >=(Ampere a, Ampere b)
        {
            return a.Value >= b.Value;
        }

        #endregion Comparison operators

        #region Unit use implicit casting

        // The implicit casting here is so you can use currents on their own!
        // This breaks all unit certainty ... but we have to change lots of code elsewhere..
        public static implicit operator Ampere( decimal d ) { return new Ampere(d); }
        /// <summary>
        /// Every integer type widens to decimal without loss, so these conversions never throw;
        /// they also let a bare number meet a current in an expression, e.g. a &gt; 5.
        /// </summary>
        public static implicit operator Ampere( byte d ) { return new Ampere(d); }
        public static implicit operator Ampere( sbyte d ) { return new Ampere(d); }
        public static implicit operator Ampere( short d ) { return new Ampere(d); }
        public static implicit operator Ampere( ushort d ) { return new Ampere(d); }
        public static implicit operator Ampere( int d ) { return new Ampere(d); }
        public static implicit operator Ampere( uint d ) { return new Ampere(d); }
        public static implicit operator Ampere( long d ) { return new Ampere(d); }
        public static implicit operator Ampere( ulong d ) { return new Ampere(d); }
        /// <summary>
        /// These cast to decimal, which throws OverflowException for NaN, infinity or values beyond
        /// decimal's range.
        /// </summary>
        public static implicit operator Ampere( float d ) { return new Ampere((decimal)d); }
        public static implicit operator Ampere( double d ) { return new Ampere((decimal)d); }

        #endregion Unit use implicit casting

        #endregion Numeric operators

        #region Value Accessors

        /// <summary>
        /// The parameterless and precision-only accessors forward Unit to the unit-taking
        /// overloads, so they read the value in plain amperes.
        /// </summary>
        public decimal AsDecimal()
        {
            return AsDecimal(Unit);
        }

        public double AsDouble()
        {
            return AsDouble(Unit);
        }

        public decimal AsDecimal(int precision)
        {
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

        /// <summary>
        /// Rounds the ratio to the given number of decimal places with midpoints away from zero,
        /// e.g. 2.345 A at precision 2 gives 2.35 and -2.345 A gives -2.35. decimal.Round throws
        /// ArgumentOutOfRangeException for a precision outside 0 to 28.
        /// </summary>
        public decimal AsDecimal(Ampere unit, int precision)
        {
            return decimal.Round(this / unit, precision, MidpointRounding.AwayFromZero);
        }

        public double AsDouble(Ampere unit, int precision)
        {
            // Math.Round on a double accepts only 0 to 15 digits; any other precision throws
            // ArgumentOutOfRangeException.
            return Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);
        }

        public decimal AsDecimal(Ampere unit)
        {
            return this / unit;
        }

        public double AsDouble(Ampere unit)
        {
            // Converting the decimal ratio to double can drop digits beyond double's precision.
            return (double)(this / unit);
        }

        /// <summary>
        /// The integer accessors cast the decimal ratio, which truncates toward zero and throws
        /// OverflowException when the truncated value does not fit, e.g. 2.9 A gives 2, -2.9 A
        /// gives -2, and 300 A read as a byte throws.
        /// </summary>
        public long AsLong(Ampere unit)
        {
            return (long)(this / unit);
        }

        public ulong AsULong(Ampere unit)
        {
            return (ulong)(this / unit);
        }

        public int AsInt(Ampere unit)
        {
            return (int)(this / unit);
        }

        public uint AsUInt(Ampere unit)
        {
            return (uint)(this / unit);
        }

        public short AsShort(Ampere unit)
        {
            return (short)(this / unit);
        }

        public ushort AsUShort(Ampere unit)
        {
            return (ushort)(this / unit);
        }

        public byte AsByte(Ampere unit)
        {
            return (byte)(this / unit);
        }

        public sbyte AsSByte(Ampere unit)
        {
            return (sbyte)(this / unit);
        }

        /// <summary>
        /// Same conversion as AsDouble(unit), but the try also covers the division, so a quotient
        /// beyond decimal's range is rethrown with a message naming pName and both operands; a zero
        /// unit's DivideByZeroException is not caught.
        /// </summary>
        public double AsDouble(string pName, Ampere unit)
        {
            try
            {
                return (double)(this / unit);
            }
            catch (OverflowException)
            {
                // The replacement exception carries no inner exception, so the original stack
                // trace is not kept.
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to double.", pName, this, unit));
            }
        }

        public long AsLong(string pName, Ampere unit)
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

        public ulong AsULong(string pName, Ampere unit)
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

        public int AsInt(string pName, Ampere unit)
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

        public uint AsUInt(string pName, Ampere unit)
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

        public short AsShort(string pName, Ampere unit)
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

        public ushort AsUShort(string pName, Ampere unit)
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

        /// <summary>
        /// e.g. AsByte("limit", Unit) on 300 A throws an OverflowException whose message names
        /// limit, the current and the unit, and ends in "to byte.".
        /// </summary>
        public byte AsByte(string pName, Ampere unit)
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

        public sbyte AsSByte(string pName, Ampere unit)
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

        #endregion Value accessors

        // Overkill for a decimal ''wrapper'? think of this as a way to model in future
        // e.g. if we insisted on having them always above a certain resolution e.g. 8bit ?

        #region Equals/GetHashCode
        public override bool Equals(object obj)
        {
            // null or any other type is unequal; a boxed Ampere is unboxed and compared by value.
            if (false == (obj is Ampere))
                return false;

            return Equals((Ampere)obj);
        }

        public bool Equals(Ampere obj)
        {
            // The same test as ==, so Equals, == and CompareTo agree on which currents are equal.
            return Value == obj.Value;
        }

        public override int GetHashCode()
        {
            // Equal decimals such as 1.0 and 1.00 hash alike, which keeps this consistent with
            // Equals.
            return Value.GetHashCode();
        }
        #endregion Equals/GetHashCode

        #region Comparable Interface

        public int CompareTo(Ampere other)
        {
            // Negative, zero or positive as this current is smaller than, equal to or larger than
            // the other, matching the < and > operators.
            return Value.CompareTo(other.Value);
        }

        #endregion Comparable Interface
    }
}
