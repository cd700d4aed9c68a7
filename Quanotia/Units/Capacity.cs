/*
 * Wraps a single decimal Value as a charge in ampere hours and gives it scalar arithmetic,
 * comparison, implicit conversion from numbers, and conversion back to numbers. Cross-unit
 * operators link it to time, current and voltage: dividing by a TimeSpan gives Ampere, dividing by
 * Ampere gives a TimeSpan, and multiplying by Volt gives WattHour. The As* family converts back by
 * dividing by a reference quantity such as Kilo or Milli, then casting or rounding. The static
 * scale fields at the end are built through the implicit conversions, and every As* overload
 * without a unit argument uses Unit, which is 1 Ah.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Units
{
    /// <summary>  Capacity, expressed as ampere hours. </summary>
    public struct Capacity : IUnit, IEquatable<Capacity>, IComparable<Capacity>
    {
        /// <summary>
        /// Returned through the IUnit.Symbol property below; Abbreviation is an alias carrying the
        /// same text.
        /// </summary>
        public const string Symbol = "Ah";
        public const string Abbreviation = Symbol;

        /// <summary>
        /// Current from charge over time: Value is divided by the interval in hours, so 10 Ah over
        /// a two-hour TimeSpan gives an Ampere of 5. A zero TimeSpan makes the divisor 0 and throws
        /// DivideByZeroException.
        /// </summary>
        public static Ampere operator / ( Capacity wh, TimeSpan ts )
        {
            return new Ampere( wh.Value / (decimal)ts.TotalHours );
        }

        /// <summary>
        /// Time needed to deliver this charge at a given current: 10 Ah divided by 5 A gives 2,
        /// which becomes a two-hour TimeSpan. The decimal quotient is cast to double for
        /// TimeSpan.FromHours. A zero current throws DivideByZeroException before that cast.
        /// </summary>
        public static TimeSpan operator / ( Capacity wh, Ampere w )
        {
            return TimeSpan.FromHours( (double)( wh.Value / w.Value ) );
        }

        /// <summary>
        /// Lets the voltage come first by forwarding to the Capacity * Volt overload, so the energy
        /// formula lives in one place.
        /// </summary>
        public static WattHour operator * ( Volt v, Capacity c )
        {
            return c * v;
        }

        /// <summary>
        /// Energy as charge times voltage: 2 Ah at 12 V yields a WattHour whose value is 24. The
        /// decimal product throws OverflowException if it leaves decimal's range.
        /// </summary>
        public static WattHour operator * ( Capacity c, Volt v )
        {
            return new WattHour( c.Value * v.Value );
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IUnit reference.
        /// Because Capacity is a struct, such a reference holds a boxed copy, and the setter
        /// changes that copy rather than the caller's variable.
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

        string IUnit.Symbol { get { return Symbol; } }

        /// <summary>
        /// The only state of the struct. The setter is private, so outside the constructor only the
        /// IUnit.Value setter can change it. A default Capacity has Value 0, which equals Zero.
        /// </summary>
        public decimal Value { get; private set; }

        /// <summary>
        /// Chains to this() so the struct is fully assigned before the auto-property is set, as C#
        /// requires for a struct constructor.
        /// </summary>
        public Capacity( decimal value ) : this()
        {
            this.Value = value;
        }

        /// <summary>
        /// Formatting is handed to UnitEx, with 2 passed as the second argument.
        /// </summary>
        public override string ToString()
        {
            return UnitEx.ToString( this, 2 );
        }
        
        public static Capacity operator + ( Capacity a )
        {
            return a;
        }
        /// <summary>
        /// Negation flips the sign of Value and keeps the unit, so -Kilo is -1000 Ah.
        /// </summary>
        public static Capacity operator - ( Capacity a )
        {
            return new Capacity( -a.Value );
        }
        public static Capacity operator + ( Capacity a, Capacity b )
        {
            return new Capacity( a.Value + b.Value );
        }

        public static Capacity operator - ( Capacity a, Capacity b )
        {
            return new Capacity( a.Value - b.Value );
        }

        /// <summary>
        /// Dividing two capacities cancels the unit and returns a plain ratio. Every As* conversion
        /// below relies on this operator. A zero divisor throws DivideByZeroException.
        /// </summary>
        public static decimal operator / ( Capacity a, Capacity b )
        {
            return a.Value / b.Value;
        }

        public static Capacity operator / ( Capacity a, decimal b )
        {
            return new Capacity( a.Value / b );
        }


        /// <summary>
        /// The integral divisor is widened to decimal, so the division keeps fractions: 10 Ah / 4
        /// gives 2.5 Ah, not 2. The same holds for the other integral overloads below, and a zero
        /// divisor throws DivideByZeroException.
        /// </summary>
        public static Capacity operator / ( Capacity a, byte b )
        {
            return new Capacity( a.Value / b );
        }


        /// <summary>
        /// A negative divisor flips the sign: 10 Ah / (sbyte)-4 gives -2.5 Ah.
        /// </summary>
        public static Capacity operator / ( Capacity a, sbyte b )
        {
            return new Capacity( a.Value / b );
        }


        public static Capacity operator / ( Capacity a, ushort b )
        {
            return new Capacity( a.Value / b );
        }


        public static Capacity operator / ( Capacity a, short b )
        {
            return new Capacity( a.Value / b );
        }


        public static Capacity operator / ( Capacity a, int b )
        {
            return new Capacity( a.Value / b );
        }


        public static Capacity operator / ( Capacity a, uint b )
        {
            return new Capacity( a.Value / b );
        }


        public static Capacity operator / ( Capacity a, long b )
        {
            return new Capacity( a.Value / b );
        }


        public static Capacity operator / ( Capacity a, ulong b )
        {
            return new Capacity( a.Value / b );
        }


        /// <summary>
        /// The float is converted to decimal before dividing. NaN, infinity, or a magnitude beyond
        /// decimal's range throws OverflowException at that conversion.
        /// </summary>
        public static Capacity operator / ( Capacity a, float b )
        {
            return new Capacity( a.Value / (decimal)b );
        }

        public static Capacity operator / ( Capacity a, double b )
        {
            return new Capacity( a.Value / (decimal)b );
        }

        /// <summary>
        /// Scaling by a number keeps the unit. The decimal product throws OverflowException if it
        /// exceeds decimal's range. Each pair of overloads below accepts the number on either side
        /// of the operator.
        /// </summary>
        public static Capacity operator * ( Capacity a, decimal value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( decimal value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( Capacity a, byte value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( byte value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( Capacity a, sbyte value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( sbyte value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( Capacity a, ushort value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( ushort value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( Capacity a, short value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( short value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( Capacity a, uint value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( uint value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( Capacity a, int value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( int value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }


        public static Capacity operator * ( Capacity a, ulong value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( ulong value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( Capacity a, long value )
        {
            return new Capacity( value * a.Value );
        }

        public static Capacity operator * ( long value, Capacity a )
        {
            return new Capacity( value * a.Value );
        }

        /// <summary>
        /// As with division, the float or double is converted to decimal first, so NaN or infinity
        /// throws OverflowException here instead of producing a Capacity.
        /// </summary>
        public static Capacity operator * ( Capacity a, float value )
        {
            return new Capacity( (decimal)value * a.Value );
        }

        public static Capacity operator * ( float value, Capacity a )
        {
            return new Capacity( (decimal)value * a.Value );
        }

        public static Capacity operator * ( Capacity a, double value )
        {
            return new Capacity( (decimal)value * a.Value );
        }

        public static Capacity operator * ( double value, Capacity a )
        {
            return new Capacity( (decimal)value * a.Value );
        }
        
        /// <summary>
        /// Compares numeric value only, so capacities built from 1.0m and 1.00m are equal even
        /// though the two decimals carry different scales.
        /// </summary>
        public static bool operator == ( Capacity a, Capacity b )
        {
            return a.Value == b.Value;
        }

        public static bool operator != ( Capacity a, Capacity b )
        {
            return a.Value != b.Value;
        }

        public static bool operator < ( Capacity a, Capacity b )
        {
            return a.Value < b.Value;
        }

        public static bool operator <= ( Capacity a, Capacity b )
        {
            return a.Value <= b.Value;
        }

        public static bool operator > ( Capacity a, Capacity b )
        {
            return a.Value > b.Value;
        }

        public static bool operator >= ( Capacity a, Capacity b )
        {
            return a.Value >= b.Value;
        }

        /// <summary>
        /// Implicit conversions let plain numbers stand wherever a Capacity is expected; for
        /// example, Capacity c = 5; gives 5 Ah. The Unit, Zero and scale fields at the end of the
        /// struct are initialized through these conversions.
        /// </summary>
        public static implicit operator Capacity ( decimal d )
        {
            return new Capacity( d );
        }
        public static implicit operator Capacity ( byte d )
        {
            return new Capacity( d );
        }

        public static implicit operator Capacity ( sbyte d )
        {
            return new Capacity( d );
        }

        public static implicit operator Capacity ( short d )
        {
            return new Capacity( d );
        }

        public static implicit operator Capacity ( ushort d )
        {
            return new Capacity( d );
        }

        public static implicit operator Capacity ( int d )
        {
            return new Capacity( d );
        }

        public static implicit operator Capacity ( uint d )
        {
            return new Capacity( d );
        }

        public static implicit operator Capacity ( long d )
        {
            return new Capacity( d );
        }

        public static implicit operator Capacity ( ulong d )
        {
            return new Capacity( d );
        }

        /// <summary>
        /// Although implicit, the float and double conversions can throw OverflowException, because
        /// the cast to decimal rejects NaN, infinity and out-of-range magnitudes.
        /// </summary>
        public static implicit operator Capacity ( float d )
        {
            return new Capacity( (decimal)d );
        }

        public static implicit operator Capacity ( double d )
        {
            return new Capacity( (decimal)d );
        }

        /// <summary>
        /// The parameterless and precision-only overloads all pass Unit, so they work on Value
        /// itself, rounded or cast as their unit-taking counterparts do.
        /// </summary>
        public decimal AsDecimal()
        {
            return AsDecimal( Unit );
        }

        public double AsDouble()
        {
            return AsDouble( Unit );
        }

        public decimal AsDecimal( int precision )
        {
            return AsDecimal( Unit, precision );
        }

        public double AsDouble( int precision )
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
        /// Divides by the reference unit, then rounds with midpoints away from zero. For example,
        /// 2550 Ah with unit Kilo and precision 1 gives 2.55, which rounds to 2.6. decimal.Round
        /// accepts a precision of 0 to 28 only and throws ArgumentOutOfRangeException otherwise.
        /// </summary>
        public decimal AsDecimal( Capacity unit, int precision )
        {
            return decimal.Round( this / unit, precision, MidpointRounding.AwayFromZero );
        }

        /// <summary>
        /// Rounds the double form of the same quotient. Math.Round accepts only 0 to 15 digits and
        /// throws ArgumentOutOfRangeException outside that range.
        /// </summary>
        public double AsDouble( Capacity unit, int precision )
        {
            return Math.Round( (double)( this / unit ), precision, MidpointRounding.AwayFromZero );
        }

        public decimal AsDecimal( Capacity unit )
        {
            return this / unit;
        }

        public double AsDouble( Capacity unit )
        {
            return (double)( this / unit );
        }

        /// <summary>
        /// Explicit decimal-to-integer casts truncate toward zero: 2500 Ah as Kilo is 2.5 and
        /// becomes 2, and -2.5 becomes -2. A truncated quotient outside the target type's range
        /// throws OverflowException. For the unsigned types this includes any quotient of -1 or
        /// less.
        /// </summary>
        public long AsLong( Capacity unit )
        {
            return (long)( this / unit );
        }

        public ulong AsULong( Capacity unit )
        {
            return (ulong)( this / unit );
        }

        public int AsInt( Capacity unit )
        {
            return (int)( this / unit );
        }

        public uint AsUInt( Capacity unit )
        {
            return (uint)( this / unit );
        }

        public short AsShort( Capacity unit )
        {
            return (short)( this / unit );
        }

        public ushort AsUShort( Capacity unit )
        {
            return (ushort)( this / unit );
        }

        public byte AsByte( Capacity unit )
        {
            return (byte)( this / unit );
        }

        public sbyte AsSByte( Capacity unit )
        {
            return (sbyte)( this / unit );
        }

        /// <summary>
        /// Performs the same division and cast as AsDouble(unit). An OverflowException is rethrown
        /// with a message naming pName and both operands, each formatted by ToString.
        /// </summary>
        public double AsDouble( string pName, Capacity unit )
        {
            try
            {
                return (double)( this / unit );
            } 
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to double.", pName, this, unit ) );
            }
        }

        /// <summary>
        /// For example, AsLong("capacity", Unit) on a Value beyond long's range throws
        /// OverflowException, with a message built from "capacity", this value and Unit.
        /// </summary>
        public long AsLong( string pName, Capacity unit )
        {
            try
            {
                return (long)( this / unit );
            }
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to long.", pName, this, unit ) );
            }
        }

        public ulong AsULong( string pName, Capacity unit )
        {
            try
            {
                return (ulong)( this / unit );
            }
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to ulong.", pName, this, unit ) );
            }
        }

        public int AsInt( string pName, Capacity unit )
        {
            try
            {
                return (int)( this / unit );
            }
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to int.", pName, this, unit ) );
            }
        }

        public uint AsUInt( string pName, Capacity unit )
        {
            try
            {
                return (uint)( this / unit );
            }
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to uint.", pName, this, unit ) );
            }
        }

        public short AsShort( string pName, Capacity unit )
        {
            try
            {
                return (short)( this / unit );
            }
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to short.", pName, this, unit ) );
            }
        }

        public ushort AsUShort( string pName, Capacity unit )
        {
            try
            {
                return (ushort)( this / unit );
            }
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to ushort.", pName, this, unit ) );
            }
        }

        /// <summary>
        /// The byte cast fails for truncated quotients of 256 or more, or of -1 or less. For
        /// example, 300 Ah with unit Unit throws, and the message then names pName.
        /// </summary>
        public byte AsByte( string pName, Capacity unit )
        {
            try
            {
                return (byte)( this / unit );
            }
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to byte.", pName, this, unit ) );
            }
        }

        public sbyte AsSByte( string pName, Capacity unit )
        {
            try
            {
                return (sbyte)( this / unit );
            }
            catch(OverflowException)
            {
                throw new OverflowException( string.Format( "Can't convert {0}: {1} / {2} to sbyte.", pName, this, unit ) );
            }
        }
        
        /// <summary>
        /// Boxed values of any other type are not equal, including a Watt holding the same number.
        /// A null argument also fails the is test and returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(!( obj is Capacity ))
            {
                return false;
            }
            return Equals( (Capacity)obj );
        }

        public bool Equals(Capacity obj)
        {
            return this.Value == obj.Value;
        }

        /// <summary>
        /// Hashes only Value, matching Equals, which also compares only Value.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        /// <summary>
        /// Orders by Value, consistent with the &lt; and &gt; operators, so sorting a list of
        /// capacities orders it by ampere hours.
        /// </summary>
        public int CompareTo(Capacity other)
        {
            return Value.CompareTo( other.Value );
        }

        /// <summary>
        /// Reference quantities for the As* methods: Unit is 1 Ah, and the prefixed fields scale
        /// it. For example, AsDecimal(Milli) on 1.5 Ah returns 1500.
        /// </summary>
        public static readonly Capacity Unit = 1;
        public static readonly Capacity Zero = 0;
        public static readonly Capacity Tera = 1000000000000m;
        public static readonly Capacity Giga = 1000000000m;
        public static readonly Capacity Mega = 1000000m;
        public static readonly Capacity Kilo = 1000m;
        public static readonly Capacity Hecto = 100m;
        public static readonly Capacity Deca = 10m;
        public static readonly Capacity Deci = 0.1m;
        public static readonly Capacity Centi = 0.01m;
        public static readonly Capacity Milli = 0.001m;
    }
}
