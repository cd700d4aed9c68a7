/*
 * Represents a temperature in kelvin as a decimal amount and gives it arithmetic, comparison and
 * conversions. The numeric literals and the static scale fields become Kelvin values through the
 * implicit conversions. The scale fields then serve as divisors in the As* family, which all route
 * through the Kelvin-by-Kelvin division operator and then round, truncate or cast the quotient.
 * Explicit operators convert to and from Celsius. Equality, hashing, ordering and CompareTo all
 * compare only the decimal Value, so they always agree with one another.
 */
using System;

namespace Quanotia.Units
{
    public struct Kelvin : IUnit, IEquatable<Kelvin>, IComparable<Kelvin>
    {
        #region Units
        /// <summary>
        /// Scale values are assigned through the implicit decimal conversion. Each holds the named
        /// multiple of one kelvin, and the As* converters use them as divisors. For example, Kilo
        /// is 1000 K, so 2500 K read with AsDecimal(Kilo) yields 2.5.
        /// </summary>
        public static readonly Kelvin Unit = 1m;
        /// <summary>
        /// Zero holds the same Value as default(Kelvin), so an unassigned field compares equal to
        /// it.
        /// </summary>
        public static readonly Kelvin Zero = 0m;
        public static readonly Kelvin Tera = 1000000000000m;
        public static readonly Kelvin Giga = 1000000000m;
        public static readonly Kelvin Mega = 1000000m;
        public static readonly Kelvin Kilo = 1000m;
        public static readonly Kelvin Hecto = 100m;
        public static readonly Kelvin Deca = 10m;
        public static readonly Kelvin Deci = 0.1m;
        public static readonly Kelvin Centi = 0.01m;
        public static readonly Kelvin Milli = 0.001m;

        #endregion

        #region Symbol

        public const string Symbol = "K";

        #endregion
        #region Value

        /// <summary>
        /// When a Kelvin is held as IUnit it is boxed, so this setter changes the boxed instance
        /// and not the variable it was copied from.
        /// </summary>
        decimal IUnit.Value
        {
            get => Value;
            set => Value = value;
        }

        string IUnit.Symbol => "K";

        /// <summary>
        /// Only the constructor and the explicit IUnit setter assign this, so operators build new
        /// instances instead of changing operands.
        /// </summary>
        public decimal Value { get; private set; }

        #endregion


        public Kelvin(decimal value)
        {
            Value = value;
        }

        /// <summary>
        /// Formatting is left to UnitEx, with 2 as the count that WattHour's ToString(int) overload
        /// forwards as decimals.
        /// </summary>
        public override string ToString()
        { return UnitEx.ToString(this, 2); }

        #region Operators

        public static Kelvin operator +(Kelvin a)
        {
            return a;
        }
        public static Kelvin operator -(Kelvin a)
        {
            return new Kelvin(-a.Value);
        }
        public static Kelvin operator +(Kelvin a, Kelvin b)
        {
            return new Kelvin(a.Value + b.Value);
        }
        public static Kelvin operator -(Kelvin a, Kelvin b)
        {
            return new Kelvin(a.Value - b.Value);
        }

        /// <summary>
        /// The Kelvin-by-Kelvin quotient is a plain decimal ratio, and every As* converter is built
        /// on it. For example, 3000 K / Kilo gives 3. A divisor whose Value is 0 throws
        /// DivideByZeroException, and a quotient beyond the decimal range throws OverflowException.
        /// </summary>
        public static decimal operator /(Kelvin a, Kelvin b)
        {
            return a.Value / b.Value;
        }
        /// <summary>
        /// A scalar divisor of 0 throws DivideByZeroException.
        /// </summary>
        public static Kelvin operator /(Kelvin a, decimal b)
        {
            return new Kelvin(a.Value / b);
        }
        /// <summary>
        /// Integral divisors widen to decimal without loss before dividing.
        /// </summary>
        public static Kelvin operator /(Kelvin a, byte b)
        {
            return new Kelvin(a.Value / b);
        }
        public static Kelvin operator /(Kelvin a, sbyte b)
        {
            return new Kelvin(a.Value / b);
        }
        public static Kelvin operator /(Kelvin a, ushort b)
        {
            return new Kelvin(a.Value / b);
        }
        public static Kelvin operator /(Kelvin a, short b)
        {
            return new Kelvin(a.Value / b);
        }
        public static Kelvin operator /(Kelvin a, int b)
        {
            return new Kelvin(a.Value / b);
        }
        public static Kelvin operator /(Kelvin a, uint b)
        {
            return new Kelvin(a.Value / b);
        }
        public static Kelvin operator /(Kelvin a, long b)
        {
            return new Kelvin(a.Value / b);
        }
        public static Kelvin operator /(Kelvin a, ulong b)
        {
            return new Kelvin(a.Value / b);
        }
        /// <summary>
        /// Float and double divisors are cast to decimal first. NaN, infinity or a magnitude beyond
        /// the decimal range throw OverflowException before any division happens.
        /// </summary>
        public static Kelvin operator /(Kelvin a, float b)
        {
            return new Kelvin(a.Value / (decimal)b);
        }
        public static Kelvin operator /(Kelvin a, double b)
        {
            return new Kelvin(a.Value / (decimal)b);
        }


        /// <summary>
        /// Scaling is defined with the factor on either side, so Kilo * 2 and 2 * Kilo both give
        /// 2000 K. A product beyond the decimal range throws OverflowException.
        /// </summary>
        public static Kelvin operator *(Kelvin a, decimal value)
        {
            return new Kelvin((value) * a.Value);
        }
        public static Kelvin operator *(decimal value, Kelvin a)
        {
            return new Kelvin((value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, byte value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(byte value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, sbyte value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(sbyte value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, ushort value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(ushort value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, short value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(short value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, uint value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(uint value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, int value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(int value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, ulong value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(ulong value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, long value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(long value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        /// <summary>
        /// The float factor is converted to decimal before multiplying, so it carries only float
        /// precision into the result. NaN or infinity throw OverflowException.
        /// </summary>
        public static Kelvin operator *(Kelvin a, float value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(float value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(Kelvin a, double value)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }
        public static Kelvin operator *(double value, Kelvin a)
        {
            return new Kelvin((decimal)(value) * a.Value);
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so 1.0 K == 1 K is true.
        /// </summary>
        public static bool operator ==(Kelvin a, Kelvin b)
        {
            return a.Value == b.Value;
        }
        public static bool operator !=(Kelvin a, Kelvin b)
        {
            return a.Value != b.Value;
        }

        /// <summary>
        /// Ordering compares Value alone and matches CompareTo.
        /// </summary>
        public static bool operator <(Kelvin a, Kelvin b)
        {
            return a.Value < b.Value;
        }
        public static bool operator <=(Kelvin a, Kelvin b)
        {
            return a.Value <= b.Value;
        }

        public static bool operator >(Kelvin a, Kelvin b)
        {
            return a.Value > b.Value;
        }
        public static bool operator >=(Kelvin a, Kelvin b)
        {
            return a.Value >= b.Value;
        }

        /// <summary>
        /// These implicit conversions let numeric literals stand wherever a Kelvin is expected.
        /// That is how the scale fields are initialized.
        /// </summary>
        public static implicit operator Kelvin(decimal d)
        {
            return new Kelvin(d);
        }
        public static implicit operator Kelvin(byte d)
        {
            return new Kelvin(d);
        }
        public static implicit operator Kelvin(sbyte d)
        {
            return new Kelvin(d);
        }
        public static implicit operator Kelvin(short d)
        {
            return new Kelvin(d);
        }
        public static implicit operator Kelvin(ushort d)
        {
            return new Kelvin(d);
        }
        public static implicit operator Kelvin(int d)
        {
            return new Kelvin(d);
        }
        public static implicit operator Kelvin(uint d)
        {
            return new Kelvin(d);
        }
        public static implicit operator Kelvin(long d)
        {
            return new Kelvin(d);
        }
        public static implicit operator Kelvin(ulong d)
        {
            return new Kelvin(d);
        }
        /// <summary>
        /// Even though it is implicit, this conversion can throw OverflowException for NaN,
        /// infinity or values outside the decimal range.
        /// </summary>
        public static implicit operator Kelvin(float d)
        {
            return new Kelvin((decimal)d);
        }
        public static implicit operator Kelvin(double d)
        {
            return new Kelvin((decimal)d);
        }

        /// <summary>
        /// The Celsius conversions shift by the fixed 273.15 offset. For example, 300 K becomes
        /// 26.85 °C and 0 °C becomes 273.15 K. Both conversions are explicit, so the change of
        /// scale is never applied silently.
        /// </summary>
        public static explicit operator Celsius(Kelvin k) => new Celsius(k.Value - 273.15m);
        public static explicit operator Kelvin(Celsius c) => new Kelvin(c.Value + 273.15m);
        /// <summary>
        /// Delegates to the explicit operator above, for example 273.15 K gives 0 °C.
        /// </summary>
        public Celsius ToCelsius() => (Celsius) (this);

        #endregion

        #region Convert

        /// <summary>
        /// The parameterless converters divide by Unit (1 K), so they read the raw Value.
        /// AsDecimal() is therefore the same as Value.
        /// </summary>
        public decimal AsDecimal()
        {
            return this.AsDecimal(Kelvin.Unit);
        }
        public double AsDouble()
        {
            return this.AsDouble(Unit);
        }
        public decimal AsDecimal(int precision)
        {
            return this.AsDecimal(Unit, precision);
        }
        public double AsDouble(int precision)
        {
            return this.AsDouble(Unit, precision);
        }

        public long AsLong()
        {
            return this.AsLong(Unit);
        }
        public ulong AsULong()
        {
            return this.AsULong(Unit);
        }
        public int AsInt()
        {
            return this.AsInt(Unit);
        }
        public uint AsUInt()
        {
            return this.AsUInt(Unit);
        }
        public short AsShort()
        {
            return this.AsShort(Unit);
        }
        public ushort AsUShort()
        {
            return this.AsUShort(Unit);
        }
        public byte AsByte()
        {
            return this.AsByte(Unit);
        }
        public sbyte AsSByte()
        {
            return this.AsSByte(Unit);
        }

        /// <summary>
        /// Divides by the unit, then rounds midpoints away from zero. For example, 2345 K with Kilo
        /// and precision 2 gives 2.345, which rounds to 2.35. Decimal.Round throws
        /// ArgumentOutOfRangeException for a precision outside 0 to 28.
        /// </summary>
        public decimal AsDecimal(Kelvin unit, int precision)
        {
            return Decimal.Round(this / unit, precision, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Rounding is done on the double, and Math.Round accepts a precision only from 0 to 15.
        /// </summary>
        public double AsDouble(Kelvin unit, int precision)
        {
            return Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);
        }
        public decimal AsDecimal(Kelvin unit)
        {
            return this / unit;
        }
        public double AsDouble(Kelvin unit)
        {
            return (double)(this / unit);
        }
        /// <summary>
        /// The decimal-to-integer cast truncates toward zero. For example, 2.9 becomes 2 and -2.9
        /// becomes -2. A quotient outside the target range throws OverflowException, so AsByte of
        /// -1 K throws.
        /// </summary>
        public long AsLong(Kelvin unit)
        {
            return (long)(this / unit);
        }
        public ulong AsULong(Kelvin unit)
        {
            return (ulong)(this / unit);
        }
        public int AsInt(Kelvin unit)
        {
            return (int)(this / unit);
        }
        public uint AsUInt(Kelvin unit)
        {
            return (uint)(this / unit);
        }
        public short AsShort(Kelvin unit)
        {
            return (short)(this / unit);
        }
        public ushort AsUShort(Kelvin unit)
        {
            return (ushort)(this / unit);
        }
        public byte AsByte(Kelvin unit)
        {
            return (byte)(this / unit);
        }
        public sbyte AsSByte(Kelvin unit)
        {
            return (sbyte)(this / unit);
        }

        /// <summary>
        /// Any OverflowException from the division or the cast is replaced by one whose message
        /// names pName and both operands. The original exception is not attached.
        /// DivideByZeroException from a zero unit is not caught here.
        /// </summary>
        public double AsDouble(string pName, Kelvin unit)
        {
            try
            {
                return (double)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to double.", pName, this, unit));
            }
        }
        public long AsLong(string pName, Kelvin unit)
        {
            try
            {
                return (long)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to long.", pName, this, unit));
            }
        }
        public ulong AsULong(string pName, Kelvin unit)
        {
            try
            {
                return (ulong)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to ulong.", pName, this, unit));
            }
        }
        /// <summary>
        /// With Unit as divisor, 3000000000 K exceeds int's range, so this throws with the message
        /// naming pName and int.
        /// </summary>
        public int AsInt(string pName, Kelvin unit)
        {
            try
            {
                return (int)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to int.", pName, this, unit));
            }
        }
        public uint AsUInt(string pName, Kelvin unit)
        {
            try
            {
                return (uint)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to uint.", pName, this, unit));
            }
        }
        public short AsShort(string pName, Kelvin unit)
        {
            try
            {
                return (short)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to short.", pName, this, unit));
            }
        }
        public ushort AsUShort(string pName, Kelvin unit)
        {
            try
            {
                return (ushort)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to ushort.", pName, this, unit));
            }
        }
        public byte AsByte(string pName, Kelvin unit)
        {
            try
            {
                return (byte)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to byte.", pName, this, unit));
            }
        }
        /// <summary>
        /// The sbyte range is -128 to 127, so 128 K read with Unit throws with a message ending "to
        /// sbyte."
        /// </summary>
        public sbyte AsSByte(string pName, Kelvin unit)
        {
            try
            {
                return (sbyte)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(String.Format("Can't convert {0}: {1} / {2} to sbyte.", pName, this, unit));
            }
        }
        #endregion

        #region Object Members

        /// <summary>
        /// Null or any non-Kelvin object returns false. A boxed Kelvin is unboxed and compared by
        /// Value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Kelvin)) return false;
            return Equals((Kelvin)obj);
        }
        public bool Equals(Kelvin obj)
        {
            return this.Value == obj.Value;
        }
        /// <summary>
        /// The hash comes from the decimal, so equal values such as 1.0 and 1 hash alike. This
        /// keeps dictionary lookups consistent with ==.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Orders by Value, the same as the &lt; and &gt; operators, so sorting agrees with them.
        /// </summary>
        public int CompareTo(Kelvin other) => Value.CompareTo(other.Value);
    }
}
