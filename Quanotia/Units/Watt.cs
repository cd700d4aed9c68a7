/*
 * Wraps a single decimal Value as a power in watts and gives it scalar arithmetic, comparison,
 * implicit conversion from numbers, and As* conversion back to numbers, following the same pattern
 * as Capacity. Cross-unit operators tie it to current, voltage and time: dividing by Ampere gives
 * Volt, dividing by Volt gives Ampere, and multiplying by a TimeSpan in either order gives
 * WattHour. Conversions back to numbers divide by one of the static scale fields, Unit being 1 W,
 * and then cast or round.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Units
{
    /// <summary>
    /// No range check is applied to Value, so negative and zero powers are accepted like any other
    /// decimal.
    /// </summary>
    public struct Watt : IUnit, IEquatable<Watt>, IComparable<Watt>
    {
        /// <summary>
        /// Returned through IUnit.Symbol; Abbreviation shares the same text.
        /// </summary>
        public const string Symbol = "W";
        public const string Abbreviation = Symbol;

        /// <summary>
        /// Voltage from power over current: 120 W / 10 A gives a Volt of 12. A zero current throws
        /// DivideByZeroException.
        /// </summary>
        public static Volt operator / ( Watt w, Ampere i )
        {
            return new Volt( w.Value / i.Value );
        }

        /// <summary>
        /// Current from power over voltage: 120 W / 12 V gives an Ampere of 10. A zero voltage
        /// throws DivideByZeroException.
        /// </summary>
        public static Ampere operator / ( Watt w, Volt v )
        {
            return new Ampere( w.Value / v.Value );
        }

        /// <summary>
        /// Energy over an interval: the TimeSpan is first turned into fractional hours, so 60 W for
        /// 30 minutes is 60 × 0.5, giving a WattHour of 30. A TotalHours value too large for
        /// decimal throws OverflowException at the cast.
        /// </summary>
        public static WattHour operator * ( TimeSpan interval, Watt w )
        {
            var hours = (decimal)interval.TotalHours;
            return new WattHour( w.Value * hours );
        }

        /// <summary>
        /// Same computation with the operands swapped. The formula is written out again rather than
        /// forwarded, so a change to one operator has to be copied to the other.
        /// </summary>
        public static WattHour operator * ( Watt w, TimeSpan interval )
        {
            var hours = (decimal)interval.TotalHours;
            return new WattHour( w.Value * hours );
        }

        /// <summary>
        /// Reachable only through IUnit. On a boxed Watt, the setter changes the boxed copy and
        /// leaves the original variable's Value untouched.
        /// </summary>
        decimal IUnit.Value
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }
        string IUnit.Symbol
        {
            get
            {
                return Symbol;
            }
        }

        /// <summary>
        /// Sole state of the struct, with a private setter. default(Watt) has Value 0, the same as
        /// Zero.
        /// </summary>
        public decimal Value { get; private set; }

        /// <summary>
        /// this() zero-initializes the struct before the auto-property is assigned, which a struct
        /// constructor needs.
        /// </summary>
        public Watt(decimal value) : this()
        {
            this.Value = value;
        }

        /// <summary>
        /// Delegates to UnitEx with 2 as the second argument, the same call Capacity makes.
        /// </summary>
        public override string ToString()
        {
            return UnitEx.ToString( this, 2 );
        }

        public static Watt operator +(Watt a)
        {
            return a;
        }
        public static Watt operator -(Watt a)
        {
            return new Watt( -a.Value );
        }
        public static Watt operator +(Watt a, Watt b)
        {
            return new Watt( a.Value + b.Value );
        }

        public static Watt operator -(Watt a, Watt b)
        {
            return new Watt( a.Value - b.Value );
        }

        /// <summary>
        /// Ratio of two powers as a bare decimal; for example, 1500 W / Kilo gives 1.5. The As*
        /// methods are built on this operator, and a zero divisor throws DivideByZeroException.
        /// </summary>
        public static decimal operator /(Watt a, Watt b)
        {
            return a.Value / b.Value;
        }

        public static Watt operator /(Watt a, decimal b)
        {
            return new Watt( a.Value / b );
        }


        /// <summary>
        /// The divisor is widened to decimal, so 100 W / 3 keeps its fraction (33.33…) instead of
        /// truncating to 33. The same holds for the other integral overloads, and zero throws
        /// DivideByZeroException.
        /// </summary>
        public static Watt operator /(Watt a, byte b)
        {
            return new Watt( a.Value / b );
        }


        public static Watt operator /(Watt a, sbyte b)
        {
            return new Watt( a.Value / b );
        }


        public static Watt operator /(Watt a, ushort b)
        {
            return new Watt( a.Value / b );
        }


        public static Watt operator /(Watt a, short b)
        {
            return new Watt( a.Value / b );
        }


        public static Watt operator /(Watt a, int b)
        {
            return new Watt( a.Value / b );
        }


        public static Watt operator /(Watt a, uint b)
        {
            return new Watt( a.Value / b );
        }


        public static Watt operator /(Watt a, long b)
        {
            return new Watt( a.Value / b );
        }


        public static Watt operator /(Watt a, ulong b)
        {
            return new Watt( a.Value / b );
        }


        /// <summary>
        /// The float becomes a decimal before dividing. NaN, infinity or an out-of-range magnitude
        /// throws OverflowException at that conversion.
        /// </summary>
        public static Watt operator /(Watt a, float b)
        {
            return new Watt( a.Value / (decimal)b );
        }

        public static Watt operator /(Watt a, double b)
        {
            return new Watt( a.Value / (decimal)b );
        }

        /// <summary>
        /// Scaling keeps the unit, and each overload has a mirror taking the number on the left. A
        /// product beyond decimal's range throws OverflowException.
        /// </summary>
        public static Watt operator *(Watt a, decimal value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(decimal value, Watt a)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(Watt a, byte value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(byte value, Watt a)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(Watt a, sbyte value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(sbyte value, Watt a)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(Watt a, ushort value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(ushort value, Watt a)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(Watt a, short value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(short value, Watt a)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(Watt a, uint value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(uint value, Watt a)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(Watt a, int value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(int value, Watt a)
        {
            return new Watt( value * a.Value );
        }


        public static Watt operator *(Watt a, ulong value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(ulong value, Watt a)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(Watt a, long value)
        {
            return new Watt( value * a.Value );
        }

        public static Watt operator *(long value, Watt a)
        {
            return new Watt( value * a.Value );
        }

        /// <summary>
        /// The float or double is converted to decimal before multiplying, so NaN or infinity
        /// throws OverflowException rather than yielding a Watt.
        /// </summary>
        public static Watt operator *(Watt a, float value)
        {
            return new Watt( (decimal)value * a.Value );
        }

        public static Watt operator *(float value, Watt a)
        {
            return new Watt( (decimal)value * a.Value );
        }

        public static Watt operator *(Watt a, double value)
        {
            return new Watt( (decimal)value * a.Value );
        }

        public static Watt operator *(double value, Watt a)
        {
            return new Watt( (decimal)value * a.Value );
        }

        /// <summary>
        /// Value-only equality: decimals with different scales but the same number, such as 1.0m
        /// and 1.00m, compare equal.
        /// </summary>
        public static bool operator ==(Watt a, Watt b)
        {
            return a.Value == b.Value;
        }

        public static bool operator !=(Watt a, Watt b)
        {
            return a.Value != b.Value;
        }

        public static bool operator <(Watt a, Watt b)
        {
            return a.Value < b.Value;
        }

        public static bool operator <=(Watt a, Watt b)
        {
            return a.Value <= b.Value;
        }

        public static bool operator >(Watt a, Watt b)
        {
            return a.Value > b.Value;
        }

        public static bool operator >=(Watt a, Watt b)
        {
            return a.Value >= b.Value;
        }

        /// <summary>
        /// Lets numbers be used directly as powers; for example, Watt w = 60; gives 60 W. The scale
        /// fields at the end of the struct are initialized through these conversions.
        /// </summary>
        public static implicit operator Watt(decimal d)
        {
            return new Watt( d );
        }
        public static implicit operator Watt(byte d)
        {
            return new Watt( d );
        }

        public static implicit operator Watt(sbyte d)
        {
            return new Watt( d );
        }

        public static implicit operator Watt(short d)
        {
            return new Watt( d );
        }

        public static implicit operator Watt(ushort d)
        {
            return new Watt( d );
        }

        public static implicit operator Watt(int d)
        {
            return new Watt( d );
        }

        public static implicit operator Watt(uint d)
        {
            return new Watt( d );
        }

        public static implicit operator Watt(long d)
        {
            return new Watt( d );
        }

        public static implicit operator Watt(ulong d)
        {
            return new Watt( d );
        }

        /// <summary>
        /// Implicit, yet it can throw OverflowException, because the cast to decimal rejects NaN,
        /// infinity and magnitudes beyond decimal's range.
        /// </summary>
        public static implicit operator Watt(float d)
        {
            return new Watt( (decimal)d );
        }

        public static implicit operator Watt(double d)
        {
            return new Watt( (decimal)d );
        }

        /// <summary>
        /// Every overload without a unit argument passes Unit, so the result is Value itself,
        /// converted the same way as in the unit-taking overload.
        /// </summary>
        public decimal AsDecimal()
        {
            return AsDecimal( Unit );
        }

        public double AsDouble()
        {
            return AsDouble( Unit );
        }

        public decimal AsDecimal(int precision)
        {
            return AsDecimal( Unit, precision );
        }

        public double AsDouble(int precision)
        {
            return AsDouble( Unit, precision );
        }

        public long AsLong()
        {
            return AsLong( Unit );
        }

        public ulong AsULong()
        {
            return AsULong( Unit );
        }

        public int AsInt()
        {
            return AsInt( Unit );
        }

        public uint AsUInt()
        {
            return AsUInt( Unit );
        }

        public short AsShort()
        {
            return AsShort( Unit );
        }

        public ushort AsUShort()
        {
            return AsUShort( Unit );
        }

        public byte AsByte()
        {
            return AsByte( Unit );
        }

        public sbyte AsSByte()
        {
            return AsSByte( Unit );
        }

        /// <summary>
        /// Divides by the unit, then rounds with midpoints away from zero. For example, 1250 W as
        /// Kilo is 1.25, which becomes 1.3 at precision 1. A precision outside 0 to 28 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public decimal AsDecimal(Watt unit, int precision)
        {
            return decimal.Round( this / unit, precision, MidpointRounding.AwayFromZero );
        }

        /// <summary>
        /// Rounds the quotient after converting it to double. Math.Round allows only 0 to 15 digits
        /// here.
        /// </summary>
        public double AsDouble(Watt unit, int precision)
        {
            return Math.Round( (double)( this / unit ), precision, MidpointRounding.AwayFromZero );
        }

        public decimal AsDecimal(Watt unit)
        {
            return this / unit;
        }

        public double AsDouble(Watt unit)
        {
            return (double)( this / unit );
        }

        /// <summary>
        /// The casts truncate toward zero: 1999 W as Kilo is 1.999, which becomes 1. A truncated
        /// quotient outside the target type's range throws OverflowException. For unsigned targets,
        /// that includes any quotient of -1 or less.
        /// </summary>
        public long AsLong(Watt unit)
        {
            return (long)( this / unit );
        }

        public ulong AsULong(Watt unit)
        {
            return (ulong)( this / unit );
        }

        public int AsInt(Watt unit)
        {
            return (int)( this / unit );
        }

        public uint AsUInt(Watt unit)
        {
            return (uint)( this / unit );
        }

        public short AsShort(Watt unit)
        {
            return (short)( this / unit );
        }

        public ushort AsUShort(Watt unit)
        {
            return (ushort)( this / unit );
        }

        public byte AsByte(Watt unit)
        {
            return (byte)( this / unit );
        }

        public sbyte AsSByte(Watt unit)
        {
            return (sbyte)( this / unit );
        }

        /// <summary>
        /// Same conversion as AsDouble(unit), but an OverflowException is replaced by one whose
        /// message names pName, this value and the unit.
        /// </summary>
        public double AsDouble(string pName, Watt unit)
        {
            try
            {
                return (double)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to double.", pName, this, unit ) );
            }
        }

        public long AsLong(string pName, Watt unit)
        {
            try
            {
                return (long)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to long.", pName, this, unit ) );
            }
        }

        public ulong AsULong(string pName, Watt unit)
        {
            try
            {
                return (ulong)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to ulong.", pName, this, unit ) );
            }
        }

        public int AsInt(string pName, Watt unit)
        {
            try
            {
                return (int)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to int.", pName, this, unit ) );
            }
        }

        public uint AsUInt(string pName, Watt unit)
        {
            try
            {
                return (uint)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to uint.", pName, this, unit ) );
            }
        }

        public short AsShort(string pName, Watt unit)
        {
            try
            {
                return (short)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to short.", pName, this, unit ) );
            }
        }

        public ushort AsUShort(string pName, Watt unit)
        {
            try
            {
                return (ushort)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to ushort.", pName, this, unit ) );
            }
        }

        /// <summary>
        /// For example, 300 W with unit Unit truncates to 300, which exceeds byte's 0 to 255 range.
        /// The rethrown message then names pName.
        /// </summary>
        public byte AsByte(string pName, Watt unit)
        {
            try
            {
                return (byte)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to byte.", pName, this, unit ) );
            }
        }

        public sbyte AsSByte(string pName, Watt unit)
        {
            try
            {
                return (sbyte)( this / unit );
            }
            catch(OverflowException )
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to sbyte.", pName, this, unit ) );
            }
        }

        /// <summary>
        /// A null argument, or a boxed value of another type such as a Capacity with the same
        /// number, returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(!(obj is Watt ))
            {
                return false;
            }
            return Equals( (Watt)obj );
        }

        public bool Equals(Watt obj)
        {
            return this.Value == obj.Value;
        }

        /// <summary>
        /// Hashes only Value, in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        /// <summary>
        /// Orders by Value, consistent with the comparison operators above.
        /// </summary>
        public int CompareTo(Watt other)
        {
            return Value.CompareTo( other.Value );
        }

        /// <summary>
        /// Reference quantities for the As* methods. For example, AsDecimal(Kilo) on 2500 W returns
        /// 2.5, and AsDecimal(Milli) on 0.25 W returns 250.
        /// </summary>
        public static readonly Watt Unit = 1;
        public static readonly Watt Zero = 0;
        public static readonly Watt Tera = 1000000000000m;
        public static readonly Watt Giga = 1000000000m;
        public static readonly Watt Mega = 1000000m;
        public static readonly Watt Kilo = 1000m;
        public static readonly Watt Hecto = 100m;
        public static readonly Watt Deca = 10m;
        public static readonly Watt Deci = 0.1m;
        public static readonly Watt Centi = 0.01m;
        public static readonly Watt Milli = 0.001m;
    }
}
