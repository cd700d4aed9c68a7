/*
 * Represents an amount of energy in watt-hours as a decimal and gives it arithmetic, comparison
 * and conversions. Literals and the static scale fields become WattHour values through the
 * implicit conversions. The scale fields, including a joule scale, serve as divisors for the As*
 * converters, which all divide through the WattHour-by-WattHour ratio operator. Two operators link
 * energy to Watt and TimeSpan: energy over a time span gives power, and energy over power gives a
 * time span. Equality, hashing, ordering and CompareTo compare only the decimal Value.
 */
using System;

namespace Quanotia.Units
{
    public struct WattHour : IUnit, IEquatable<WattHour>, IComparable<WattHour>
    {
        #region Units

        /// <summary>
        /// One joule is 1/3600 Wh. That fraction has no finite decimal form, so the stored value is
        /// rounded in its last digit, and a conversion through it can differ from an exact factor
        /// of 3600 in the trailing digits.
        /// </summary>
        public static readonly WattHour Joule = 0.0002777777777777777777777778m;
        /// <summary>
        /// Unit is the divisor that the parameterless As* converters pass, so those converters read
        /// the raw Value.
        /// </summary>
        public static readonly WattHour Unit = 1m;
        public static readonly WattHour Zero = 0m;
        /// <summary>
        /// The metric scales hold the named multiple of one Wh. For example, Kilo is 1000 Wh, so
        /// 2500 Wh read with AsDecimal(Kilo) gives 2.5.
        /// </summary>
        public static readonly WattHour Tera = 1000000000000m;
        public static readonly WattHour Giga = 1000000000m;
        public static readonly WattHour Mega = 1000000m;
        public static readonly WattHour Kilo = 1000m;
        public static readonly WattHour Hecto = 100m;
        public static readonly WattHour Deca = 10m;
        public static readonly WattHour Deci = 0.1m;
        public static readonly WattHour Centi = 0.01m;
        public static readonly WattHour Milli = 0.001m;


        /// <summary>
        /// Power is the energy divided by the span in hours. For example, 500 Wh over 2 h gives 250
        /// W, and 500 Wh over 30 minutes (0.5 h) gives 1000 W. A zero span makes the decimal
        /// divisor 0 and throws DivideByZeroException.
        /// </summary>
        public static Watt operator /(WattHour wh, TimeSpan ts)
            => new Watt(wh.Value / (decimal)ts.TotalHours);

        /// <summary>
        /// The time is the energy divided by the power, in hours. For example, 500 Wh / 250 W gives
        /// 2, so the result is a 2-hour TimeSpan. Zero watts throws DivideByZeroException, and
        /// negative values give a negative span. TimeSpan.FromHours throws OverflowException for
        /// ratios beyond the TimeSpan range.
        /// </summary>
        public static TimeSpan operator /(WattHour wh, Watt w)
            => TimeSpan.FromHours((double)(wh.Value / w.Value));


        /// <summary>
        /// Lets the caller choose the decimals passed to UnitEx, while the parameterless ToString
        /// passes 2.
        /// </summary>
        public string ToString(int decimals) => UnitEx.ToString(this, decimals);
        #endregion

        #region Symbol

        public const string Symbol = "Wh";
        /// <summary>
        /// Abbreviation and the IUnit.Symbol implementation both resolve to the same constant, so
        /// all three always match.
        /// </summary>
        public const string Abbreviation = Symbol;

        #endregion
        #region Value

        /// <summary>
        /// A WattHour held as IUnit is boxed, so this setter changes that boxed instance and not
        /// the original variable.
        /// </summary>
        decimal IUnit.Value
        {
            get => Value;
            set => Value = value;
        }

        string IUnit.Symbol => WattHour.Symbol;

        /// <summary>
        /// The private setter leaves the constructor and the IUnit setter as the only writers, and
        /// every operator returns a new value.
        /// </summary>
        public decimal Value { get; private set; }

        #endregion


        public WattHour(decimal value)
        {
            Value = value;
        }

        public override string ToString()
        { return UnitEx.ToString(this, 2); }

        #region Operators

        public static WattHour operator +(WattHour a)
        {
            return a;
        }
        public static WattHour operator -(WattHour a)
        {
            return new WattHour(-a.Value);
        }
        public static WattHour operator +(WattHour a, WattHour b)
        {
            return new WattHour(a.Value + b.Value);
        }
        public static WattHour operator -(WattHour a, WattHour b)
        {
            return new WattHour(a.Value - b.Value);
        }

        /// <summary>
        /// The same-type quotient is a plain decimal ratio that underlies every As* converter. For
        /// example, 7000 Wh / Kilo gives 7. A zero divisor throws DivideByZeroException.
        /// </summary>
        public static decimal operator /(WattHour a, WattHour b)
        {
            return a.Value / b.Value;
        }
        /// <summary>
        /// A scalar divisor of 0 throws DivideByZeroException.
        /// </summary>
        public static WattHour operator /(WattHour a, decimal b)
        {
            return new WattHour(a.Value / b);
        }
        public static WattHour operator /(WattHour a, byte b)
        {
            return new WattHour(a.Value / b);
        }
        public static WattHour operator /(WattHour a, sbyte b)
        {
            return new WattHour(a.Value / b);
        }
        public static WattHour operator /(WattHour a, ushort b)
        {
            return new WattHour(a.Value / b);
        }
        public static WattHour operator /(WattHour a, short b)
        {
            return new WattHour(a.Value / b);
        }
        public static WattHour operator /(WattHour a, int b)
        {
            return new WattHour(a.Value / b);
        }
        public static WattHour operator /(WattHour a, uint b)
        {
            return new WattHour(a.Value / b);
        }
        public static WattHour operator /(WattHour a, long b)
        {
            return new WattHour(a.Value / b);
        }
        public static WattHour operator /(WattHour a, ulong b)
        {
            return new WattHour(a.Value / b);
        }
        /// <summary>
        /// Float and double divisors are cast to decimal first. NaN, infinity or values outside the
        /// decimal range throw OverflowException before dividing.
        /// </summary>
        public static WattHour operator /(WattHour a, float b)
        {
            return new WattHour(a.Value / (decimal)b);
        }
        public static WattHour operator /(WattHour a, double b)
        {
            return new WattHour(a.Value / (decimal)b);
        }


        /// <summary>
        /// Factors are accepted on either side, so Kilo * 3 and 3 * Kilo both give 3000 Wh. A
        /// product beyond the decimal range throws OverflowException.
        /// </summary>
        public static WattHour operator *(WattHour a, decimal value)
        {
            return new WattHour((value) * a.Value);
        }
        public static WattHour operator *(decimal value, WattHour a)
        {
            return new WattHour((value) * a.Value);
        }
        public static WattHour operator *(WattHour a, byte value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(byte value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(WattHour a, sbyte value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(sbyte value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(WattHour a, ushort value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(ushort value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(WattHour a, short value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(short value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(WattHour a, uint value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(uint value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(WattHour a, int value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(int value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(WattHour a, ulong value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(ulong value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(WattHour a, long value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(long value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        /// <summary>
        /// The float factor is converted to decimal first, so the result carries only float
        /// precision from it.
        /// </summary>
        public static WattHour operator *(WattHour a, float value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(float value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(WattHour a, double value)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        public static WattHour operator *(double value, WattHour a)
        {
            return new WattHour((decimal)(value) * a.Value);
        }
        /// <summary>
        /// Multiplies the two raw Values and keeps the WattHour type. For example, 2 Wh * 3 Wh
        /// gives a WattHour of 6.
        /// </summary>
        public static WattHour operator *(WattHour value, WattHour a)
        {
            return new WattHour(value.Value * a.Value);
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so 2.50 Wh == 2.5 Wh.
        /// </summary>
        public static bool operator ==(WattHour a, WattHour b)
        {
            return a.Value == b.Value;
        }
        public static bool operator !=(WattHour a, WattHour b)
        {
            return a.Value != b.Value;
        }

        /// <summary>
        /// Ordering compares Value only and agrees with CompareTo.
        /// </summary>
        public static bool operator <(WattHour a, WattHour b)
        {
            return a.Value < b.Value;
        }
        public static bool operator <=(WattHour a, WattHour b)
        {
            return a.Value <= b.Value;
        }

        public static bool operator >(WattHour a, WattHour b)
        {
            return a.Value > b.Value;
        }
        public static bool operator >=(WattHour a, WattHour b)
        {
            return a.Value >= b.Value;
        }

        /// <summary>
        /// These implicit conversions let literals stand wherever a WattHour is expected, which is
        /// how the scale fields get their values.
        /// </summary>
        public static implicit operator WattHour(decimal d)
        {
            return new WattHour(d);
        }
        public static implicit operator WattHour(byte d)
        {
            return new WattHour(d);
        }
        public static implicit operator WattHour(sbyte d)
        {
            return new WattHour(d);
        }
        public static implicit operator WattHour(short d)
        {
            return new WattHour(d);
        }
        public static implicit operator WattHour(ushort d)
        {
            return new WattHour(d);
        }
        public static implicit operator WattHour(int d)
        {
            return new WattHour(d);
        }
        public static implicit operator WattHour(uint d)
        {
            return new WattHour(d);
        }
        public static implicit operator WattHour(long d)
        {
            return new WattHour(d);
        }
        public static implicit operator WattHour(ulong d)
        {
            return new WattHour(d);
        }
        /// <summary>
        /// This implicit conversion still throws OverflowException for NaN, infinity or magnitudes
        /// beyond the decimal range.
        /// </summary>
        public static implicit operator WattHour(float d)
        {
            return new WattHour((decimal)d);
        }
        public static implicit operator WattHour(double d)
        {
            return new WattHour((decimal)d);
        }

        #endregion

        #region Convert

        /// <summary>
        /// The parameterless converters pass Unit (1 Wh) as the divisor, so they return the raw
        /// Value in the requested type.
        /// </summary>
        public decimal AsDecimal()
        {
            return this.AsDecimal(WattHour.Unit);
        }
        public double AsDouble()
        {
            return this.AsDouble(WattHour.Unit);
        }
        public decimal AsDecimal(int precision)
        {
            return this.AsDecimal(WattHour.Unit, precision);
        }
        public double AsDouble(int precision)
        {
            return this.AsDouble(WattHour.Unit, precision);
        }

        public long AsLong()
        {
            return this.AsLong(WattHour.Unit);
        }
        public ulong AsULong()
        {
            return this.AsULong(WattHour.Unit);
        }
        public int AsInt()
        {
            return this.AsInt(WattHour.Unit);
        }
        public uint AsUInt()
        {
            return this.AsUInt(WattHour.Unit);
        }
        public short AsShort()
        {
            return this.AsShort(WattHour.Unit);
        }
        public ushort AsUShort()
        {
            return this.AsUShort(WattHour.Unit);
        }
        public byte AsByte()
        {
            return this.AsByte(WattHour.Unit);
        }
        public sbyte AsSByte()
        {
            return this.AsSByte(WattHour.Unit);
        }

        /// <summary>
        /// Divides by the unit, then rounds midpoints away from zero. For example, 1250 Wh with
        /// Kilo and precision 1 gives 1.25, which rounds to 1.3. Decimal.Round rejects a precision
        /// outside 0 to 28.
        /// </summary>
        public decimal AsDecimal(WattHour unit, int precision)
        {
            return Decimal.Round(this / unit, precision, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Rounding acts on the double, and Math.Round accepts a precision only from 0 to 15.
        /// </summary>
        public double AsDouble(WattHour unit, int precision)
        {
            return Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);
        }
        public decimal AsDecimal(WattHour unit)
        {
            return this / unit;
        }
        public double AsDouble(WattHour unit)
        {
            return (double)(this / unit);
        }
        /// <summary>
        /// The cast truncates toward zero. For example, 1999 Wh read with Kilo gives 1.999, which
        /// becomes 1. A quotient outside long's range throws OverflowException.
        /// </summary>
        public long AsLong(WattHour unit)
        {
            return (long)(this / unit);
        }
        public ulong AsULong(WattHour unit)
        {
            return (ulong)(this / unit);
        }
        public int AsInt(WattHour unit)
        {
            return (int)(this / unit);
        }
        public uint AsUInt(WattHour unit)
        {
            return (uint)(this / unit);
        }
        public short AsShort(WattHour unit)
        {
            return (short)(this / unit);
        }
        public ushort AsUShort(WattHour unit)
        {
            return (ushort)(this / unit);
        }
        public byte AsByte(WattHour unit)
        {
            return (byte)(this / unit);
        }
        public sbyte AsSByte(WattHour unit)
        {
            return (sbyte)(this / unit);
        }

        /// <summary>
        /// An OverflowException from the division or the cast is rethrown with pName and both
        /// operands in the message, without the original as inner. DivideByZeroException passes
        /// through unchanged.
        /// </summary>
        public double AsDouble(string pName, WattHour unit)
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
        public long AsLong(string pName, WattHour unit)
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
        public ulong AsULong(string pName, WattHour unit)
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
        public int AsInt(string pName, WattHour unit)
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
        /// <summary>
        /// A negative quotient such as -1 Wh over Unit is outside uint's range and throws with the
        /// message naming uint.
        /// </summary>
        public uint AsUInt(string pName, WattHour unit)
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
        public short AsShort(string pName, WattHour unit)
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
        public ushort AsUShort(string pName, WattHour unit)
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
        public byte AsByte(string pName, WattHour unit)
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
        /// The sbyte range is -128 to 127, so -129 Wh over Unit throws with a message ending "to
        /// sbyte."
        /// </summary>
        public sbyte AsSByte(string pName, WattHour unit)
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
        /// Null or any object that is not a WattHour returns false. Otherwise the object is unboxed
        /// and compared by Value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is WattHour)) return false;
            return Equals((WattHour)obj);
        }
        public bool Equals(WattHour obj)
        {
            return this.Value == obj.Value;
        }
        /// <summary>
        /// The hash comes from the decimal, so values that are == also hash alike, as dictionaries
        /// and sets require.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Compares Value exactly as the &lt; and &gt; operators do, so sorted collections order
        /// WattHour values the same way.
        /// </summary>
        public int CompareTo(WattHour other) => Value.CompareTo(other.Value);
    }
}
