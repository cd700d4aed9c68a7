/*
 * Holds a resistance as one decimal Value inside a value type, so arithmetic stays within Ohm.
 * Sums, differences and scaling by plain numbers yield Ohm, while dividing one Ohm by another
 * yields a bare decimal ratio. Every conversion method is built on that ratio: a unit instance
 * such as Kilo is the divisor, and the result is then rounded away from zero or cast to a double
 * or integral type. The overloads taking pName replace an OverflowException with one whose message
 * names the value. Equality, ordering and hashing all go through Value, so they agree with each
 * other and with the comparison operators.
 */
#pragma warning disable 1591

using System;

namespace Quanotia.Units
{
    /// <summary>
    /// Struct to help ensure correctness of equations using specific units.
    /// </summary>
    public struct Ohm : IUnit, IEquatable<Ohm>, IComparable<Ohm>
    {
        /// <summary>
        /// Unit has Value 1 and is the divisor behind every conversion that takes no unit, so
        /// AsDecimal() returns a number equal to Value.
        /// </summary>
        public static readonly Ohm Unit  = new Ohm(1M);
        /// <summary>
        /// Zero has the same Value as default(Ohm), so an uninitialised field compares equal to it.
        /// </summary>
        public static readonly Ohm Zero  = new Ohm(0M);
        /// <summary>
        /// Prefix instances act as multipliers when building values and as divisors when reading
        /// them: 4.7M * Kilo gives Value 4700, and that value's AsDecimal(Kilo) gives back 4.7.
        /// </summary>
        public static readonly Ohm Tera  = new Ohm(1000000000000M);
        public static readonly Ohm Giga  = new Ohm(1000000000M);
        public static readonly Ohm Mega  = new Ohm(1000000M);
        public static readonly Ohm Kilo  = new Ohm(1000M);
        public static readonly Ohm Hecto = new Ohm(100M);
        public static readonly Ohm Deca  = new Ohm(10M);
        /// <summary>
        /// Decimal holds 0.1, 0.01 and 0.001 exactly, so 5 * Milli has Value 0.005 and
        /// AsDecimal(Milli) on it returns exactly 5, with no binary rounding drift.
        /// </summary>
        public static readonly Ohm Deci  = new Ohm(0.1M);
        public static readonly Ohm Centi = new Ohm(0.01M);
        public static readonly Ohm Milli = new Ohm(0.001M);

        /// <summary>
        /// A const is copied into calling assemblies when they compile, so a change here reaches
        /// them only after they are rebuilt.
        /// </summary>
        public const string Symbol = "\u03A9"; // Ω

        /// <summary>
        /// Reachable only through an IUnit reference; because Ohm is a struct, that reference
        /// points at a boxed copy, so the setter changes the box and not the variable it was boxed
        /// from.
        /// </summary>
        decimal IUnit.Value
        {
            get { return Value;  }
            set { Value = value; }
        }
        string IUnit.Symbol { get { return Symbol; } }

        /// <summary>
        /// The private setter keeps Value read-only to users of Ohm; the constructor and the IUnit
        /// setter are the only writers.
        /// </summary>
        public decimal Value { get; private set; }

        /// <summary>
        /// Chaining to this() zero-initialises the struct first, which the older C#
        /// definite-assignment rules require before a struct constructor assigns an auto-property.
        /// </summary>
        public Ohm(decimal value) : this()
        {
            this.Value = value;
        }

        public override string ToString()
        {
            // Formatting is delegated to UnitEx with the argument 2; the pName conversion
            // overloads embed this text in their overflow messages.
            return UnitEx.ToString(this, 2);
        }

        #region operator definitions

        /// <summary>
        /// Unary plus returns the operand unchanged. Nothing here or in the minus operators rejects
        /// negative results, so negation or subtraction can produce a negative resistance.
        /// </summary>
        public static Ohm operator +(Ohm a)                                        { return a;                                 }
        public static Ohm operator -(Ohm a)                                        { return new Ohm   (-a.Value              ); }
        /// <summary>
        /// Sums and differences throw OverflowException when the result leaves the decimal range of
        /// about ±7.9e28; they never wrap.
        /// </summary>
        public static Ohm operator +(Ohm a, Ohm    b)                              { return new Ohm   (a.Value + b.Value     ); }
        public static Ohm operator -(Ohm a, Ohm    b)                              { return new Ohm   (a.Value - b.Value     ); }
        /// <summary>
        /// Dividing two resistances cancels the unit and yields a bare decimal: Kilo / Milli = 1000
        /// / 0.001 = 1000000. A divisor with Value 0 throws DivideByZeroException, and every
        /// conversion method below inherits that behaviour.
        /// </summary>
        public static decimal operator /(Ohm a, Ohm    b)                         { return                  a.Value / b.Value  ; }
        public static Ohm operator /(Ohm a, decimal b)                             { return new Ohm  (a.Value / b            ); }
        /// <summary>
        /// Each integral divisor widens to decimal exactly before dividing, so the only rounding is
        /// in the decimal quotient itself, as in Kilo / 3.
        /// </summary>
        public static Ohm operator /(Ohm a, byte b)                                { return new Ohm    (a.Value / (decimal)b ); }
        public static Ohm operator /(Ohm a, sbyte b)                               { return new Ohm    (a.Value / (decimal)b ); }
        public static Ohm operator /(Ohm a, ushort b)                              { return new Ohm    (a.Value / (decimal)b ); }
        public static Ohm operator /(Ohm a, short b)                               { return new Ohm    (a.Value / (decimal)b ); }
        public static Ohm operator /(Ohm a, int b)                                 { return new Ohm    (a.Value / (decimal)b ); }
        public static Ohm operator /(Ohm a, uint b)                                { return new Ohm    (a.Value / (decimal)b ); }
        public static Ohm operator /(Ohm a, long b)                                { return new Ohm    (a.Value / (decimal)b ); }
        public static Ohm operator /(Ohm a, ulong b)                               { return new Ohm    (a.Value / (decimal)b ); }
        /// <summary>
        /// Casting a float or double to decimal throws OverflowException for NaN, infinities or
        /// magnitudes beyond the decimal range. A value too small for decimal becomes 0, and the
        /// division then throws DivideByZeroException.
        /// </summary>
        public static Ohm operator /(Ohm a, float b)                               { return new Ohm    (a.Value / (decimal)b ); }
        public static Ohm operator /(Ohm a, double b)                              { return new Ohm    (a.Value / (decimal)b ); }
        /// <summary>
        /// Each factor type has overloads in both operand orders, so 3 * r and r * 3 both compile
        /// and give the same Value.
        /// </summary>
        public static Ohm operator *(Ohm a, decimal value)                         { return new Ohm    (value * a.Value      ); }
        public static Ohm operator *(decimal value, Ohm a)                         { return new Ohm    (value * a.Value      ); }
        public static Ohm operator *(Ohm a, byte value)                            { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(byte value, Ohm a)                            { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(Ohm a, sbyte value)                           { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(sbyte value, Ohm a)                           { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(Ohm a, ushort value)                          { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(ushort value, Ohm a)                          { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(Ohm a, short value)                           { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(short value, Ohm a)                           { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(Ohm a, uint value)                            { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(uint value, Ohm a)                            { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(Ohm a, int value)                             { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(int value, Ohm a)                             { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(Ohm a, ulong value)                           { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(ulong value, Ohm a)                           { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(Ohm a, long value)                            { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(long value, Ohm a)                            { return new Ohm    ((decimal)value * a.Value); }
        /// <summary>
        /// As with division, the float or double factor is converted first, so NaN or infinity
        /// throws OverflowException before any multiplication happens.
        /// </summary>
        public static Ohm operator *(Ohm a, float value)                           { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(float value, Ohm a)                           { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(Ohm a, double value)                          { return new Ohm    ((decimal)value * a.Value); }
        public static Ohm operator *(double value, Ohm a)                          { return new Ohm    ((decimal)value * a.Value); }
        /// <summary>
        /// Decimal equality is numeric and ignores scale, so new Ohm(1.0M) == new Ohm(1.00M) is
        /// true.
        /// </summary>
        public static bool        operator ==(Ohm a, Ohm b)                        { return a.Value == b.Value;                    }
        public static bool        operator !=(Ohm a, Ohm b)                        { return a.Value != b.Value;                    }
        public static bool        operator < (Ohm a, Ohm b)                        { return a.Value <  b.Value;                    }
        public static bool        operator <=(Ohm a, Ohm b)                        { return a.Value <= b.Value;                    }
        public static bool        operator > (Ohm a, Ohm b)                        { return a.Value >  b.Value;                    }
        public static bool        operator >=(Ohm a, Ohm b)                        { return a.Value >= b.Value;                    }
        /// <summary>
        /// These implicit conversions let a bare number stand wherever an Ohm is expected, so r + 5
        /// adds 5 Ω and r == 5 compares Value with 5.
        /// </summary>
        public static implicit    operator Ohm(decimal d)                       { return new Ohm(d);                            }
        /// <summary>
        /// Every integral type converts to decimal without loss, so the integral conversions never
        /// throw.
        /// </summary>
        public static implicit    operator Ohm(byte    d)                       { return new Ohm(d);                            }
        public static implicit    operator Ohm(sbyte   d)                       { return new Ohm(d);                            }
        public static implicit    operator Ohm(short   d)                       { return new Ohm(d);                            }
        public static implicit    operator Ohm(ushort  d)                       { return new Ohm(d);                            }
        public static implicit    operator Ohm(int     d)                       { return new Ohm(d);                            }
        public static implicit    operator Ohm(uint    d)                       { return new Ohm(d);                            }
        public static implicit    operator Ohm(long    d)                       { return new Ohm(d);                            }
        public static implicit    operator Ohm(ulong   d)                       { return new Ohm(d);                            }
        /// <summary>
        /// Unlike the integral ones, these implicit conversions can throw OverflowException, for
        /// NaN, infinities or out-of-range values, even though no cast appears at the call site.
        /// </summary>
        public static implicit    operator Ohm(float   d)                       { return new Ohm((decimal)d);                   }
        public static implicit    operator Ohm(double  d)                       { return new Ohm((decimal)d);                   }

        #endregion

        #region conversion methods

        // Select unit

        public decimal AsDecimal() { return AsDecimal(Unit); }
        public double  AsDouble()  { return AsDouble (Unit); }

        // Select precision

        public decimal AsDecimal(int precision) { return AsDecimal(Unit, precision); }
        /// <summary>
        /// An int argument binds to this precision overload rather than to the Ohm unit overload,
        /// because an exact match beats a user-defined conversion. AsDouble(3) therefore rounds to
        /// 3 places instead of dividing by 3 Ω.
        /// </summary>
        public double  AsDouble (int precision) { return AsDouble (Unit, precision); }

        // Select unit and precision

        public long  AsLong  (                   ) { return AsLong  (Unit);             }
        /// <summary>
        /// Integral results are truncated toward zero, not rounded: 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public ulong AsULong (                   ) { return AsULong (Unit);             }
        public int   AsInt   (                   ) { return AsInt   (Unit);             }
        public uint  AsUInt  (                   ) { return AsUInt  (Unit);             }
        public short AsShort (                   ) { return AsShort (Unit);             }
        public ushort AsUShort(                  ) { return AsUShort(Unit);             }
        public byte  AsByte  (                   ) { return AsByte  (Unit);             }
        public sbyte AsSByte (                   ) { return AsSByte (Unit);             }

        #endregion
        #region unit conversion methods

        // Integer precision

        public decimal AsDecimal(Ohm unit, int precision){ return decimal.Round(this / unit, precision, MidpointRounding.AwayFromZero);  }
        /// <summary>
        /// The ratio becomes a double before rounding, so a decimal midpoint such as 2.345 may no
        /// longer be exact and can round differently from the decimal overload. Math.Round accepts
        /// precision 0 to 15, decimal.Round 0 to 28, and both throw ArgumentOutOfRangeException
        /// outside that range.
        /// </summary>
        public double  AsDouble (Ohm unit, int precision){ return          Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);  }

        // No integer precision

        public decimal AsDecimal(Ohm unit        ){ return                        this / unit       ; }
        /// <summary>
        /// Decimal to double never overflows, but digits beyond double's precision are lost.
        /// </summary>
        public double  AsDouble (Ohm unit        ){ return (double )(this / unit)                   ; }
        /// <summary>
        /// Explicit decimal-to-integral casts throw OverflowException when the truncated ratio is
        /// out of range, in checked and unchecked contexts alike.
        /// </summary>
        public long    AsLong   (Ohm unit        ){ return (long   )(this / unit)                   ; }
        public ulong   AsULong  (Ohm unit        ){ return (ulong  )(this / unit)                   ; }
        public int     AsInt    (Ohm unit        ){ return (int    )(this / unit)                   ; }
        public uint    AsUInt   (Ohm unit        ){ return (uint   )(this / unit)                   ; }
        public short   AsShort  (Ohm unit        ){ return (short  )(this / unit)                   ; }
        public ushort  AsUShort (Ohm unit        ){ return (ushort )(this / unit)                   ; }
        /// <summary>
        /// For byte, a truncated ratio of 256 or more, or of -1 or less, throws; -0.5 truncates to
        /// 0 and is accepted.
        /// </summary>
        public byte    AsByte   (Ohm unit        ){ return (byte   )(this / unit)                   ; }
        public sbyte   AsSByte  (Ohm unit        ){ return (sbyte  )(this / unit)                   ; }

        // No integer precision with parameter name for exceptions

        public double  AsDouble (string pName, Ohm unit)
        {
            // The try covers the division, which can overflow when a large value is read with a
            // tiny unit, as well as the cast; for double only the division can overflow. A
            // DivideByZeroException from a zero unit is not caught.
            try       { return (double) (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to double." , pName, this, unit)); }
        }

        /// <summary>
        /// The replacement message shows pName and both operands through ToString, so the caller
        /// can tell which quantity failed to fit.
        /// </summary>
        public long    AsLong   (string pName, Ohm unit)
        {
            try       { return (long)    (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to long."   , pName, this, unit)); }
        }

        public ulong   AsULong  (string pName, Ohm unit)
        {
            try       { return (ulong)   (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to ulong."  , pName, this, unit)); }
        }

        public int     AsInt    (string pName, Ohm unit)
        {
            try       { return (int)     (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to int."    , pName, this, unit)); }
        }

        public uint    AsUInt   (string pName, Ohm unit)
        {
            try       { return (uint)    (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to uint."   , pName, this, unit)); }
        }

        public short   AsShort  (string pName, Ohm unit)
        {
            try       { return (short)   (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to short."  , pName, this, unit)); }
        }

        public ushort  AsUShort (string pName, Ohm unit)
        {
            try       { return (ushort)  (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to ushort." , pName, this, unit)); }
        }

        public byte    AsByte   (string pName, Ohm unit)
        {
            try       { return (byte)    (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to byte."   , pName, this, unit)); }
        }

        public sbyte   AsSByte  (string pName, Ohm unit)
        {
            // Here valid truncated ratios run from -128 to 127.
            try       { return (sbyte)   (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to sbyte."  , pName, this, unit)); }
        }

        #endregion

        public override bool Equals(object obj)
        {
            // The type test fails for null and for any other boxed type, so r.Equals(5) is false
            // even though r == 5 is true through the implicit conversion.
            if (!(obj is Ohm)) 
                return false;
            // Unboxes and defers to the typed overload so both paths compare the same way.
            return Equals((Ohm)obj);
        }

        public bool Equals(Ohm obj)
        {
            // Generic collections call this through IEquatable<Ohm>, avoiding a box per
            // comparison.
            return this.Value == obj.Value;
        }

        public override int GetHashCode()
        {
            // Numerically equal decimals such as 1.0M and 1M hash alike, keeping hashing
            // consistent with Equals.
            return this.Value.GetHashCode();
        }

        public int CompareTo(Ohm other)
        {
            // Returns a negative, zero or positive result as Value is less than, equal to or
            // greater than other's, matching < and >, so sorting orders by resistance.
            return this.Value.CompareTo(other.Value);
        }
    }
}
