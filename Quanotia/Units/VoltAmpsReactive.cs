/*
 * Carries a quantity as one decimal Value in a struct laid out like Ohm. Operators keep results in
 * VoltAmpsReactive, except when two of them are divided, which returns a plain decimal. That ratio
 * drives every reading of the value: each AsX method divides by a chosen unit instance, or by Unit
 * when none is given, and then rounds, truncates or converts the decimal result. Overloads taking
 * a name catch OverflowException and throw a new one whose message carries the name and both
 * operands. Equals, GetHashCode, CompareTo and all six comparison operators look only at Value.
 */
#pragma warning disable 1591

using System;

namespace Quanotia.Units
{
    /// <summary>
    /// Struct to help ensure correctness of equations using specific units.
    /// </summary>
    public struct VoltAmpsReactive : IUnit, IEquatable<VoltAmpsReactive>, IComparable<VoltAmpsReactive>
    {
        /// <summary>
        /// Every conversion overload without a unit argument passes Unit, whose Value of 1 makes
        /// the ratio equal to Value.
        /// </summary>
        public static readonly VoltAmpsReactive Unit  = new VoltAmpsReactive(1M);
        /// <summary>
        /// Zero equals default(VoltAmpsReactive), because a struct's default has Value 0.
        /// </summary>
        public static readonly VoltAmpsReactive Zero  = new VoltAmpsReactive(0M);
        /// <summary>
        /// Powers of ten from Tera down to Milli. To enter 2.5 kilo, write 2.5M * Kilo (Value
        /// 2500); to read it back in kilo, pass Kilo as the unit.
        /// </summary>
        public static readonly VoltAmpsReactive Tera  = new VoltAmpsReactive(1000000000000M);
        public static readonly VoltAmpsReactive Giga  = new VoltAmpsReactive(1000000000M);
        public static readonly VoltAmpsReactive Mega  = new VoltAmpsReactive(1000000M);
        public static readonly VoltAmpsReactive Kilo  = new VoltAmpsReactive(1000M);
        public static readonly VoltAmpsReactive Hecto = new VoltAmpsReactive(100M);
        public static readonly VoltAmpsReactive Deca  = new VoltAmpsReactive(10M);
        public static readonly VoltAmpsReactive Deci  = new VoltAmpsReactive(0.1M);
        public static readonly VoltAmpsReactive Centi = new VoltAmpsReactive(0.01M);
        /// <summary>
        /// Milli is the smallest prefix here; a Value of 0.0042 read with AsDecimal(Milli) gives
        /// 4.2.
        /// </summary>
        public static readonly VoltAmpsReactive Milli = new VoltAmpsReactive(0.001M);

        /// <summary>
        /// IUnit users read this constant through the explicit Symbol property below; as a const,
        /// its text is compiled into any code that reads VoltAmpsReactive.Symbol directly.
        /// </summary>
        public const string Symbol = "Var";

        /// <summary>
        /// The explicit implementation keeps the IUnit setter out of ordinary use, so Value stays
        /// read-only on a VoltAmpsReactive variable.
        /// </summary>
        decimal IUnit.Value
        {
            get { return Value;  }
            // Writes only the boxed copy held by the IUnit reference: after IUnit u = x; u.Value =
            // 3; x still holds its old Value.
            set { Value = value; }
        }
        string IUnit.Symbol { get { return Symbol; } }

        /// <summary>
        /// Its backing field is the struct's only instance state, so copying the struct copies the
        /// whole quantity.
        /// </summary>
        public decimal Value { get; private set; }

        /// <summary>
        /// Any decimal is accepted, including negatives and zero; no range is enforced.
        /// </summary>
        public VoltAmpsReactive(decimal value) : this()
        {
            this.Value = value;
        }

        public override string ToString()
        {
            // Hands formatting to UnitEx with 2 as the second argument; the overflow messages
            // further down use this output for both operands.
            return UnitEx.ToString(this, 2);
        }

        #region operator definitions

        public static VoltAmpsReactive operator +(VoltAmpsReactive a)                                        { return a;                                 }
        /// <summary>
        /// Negation only flips the sign and cannot overflow, because the decimal range is
        /// symmetric.
        /// </summary>
        public static VoltAmpsReactive operator -(VoltAmpsReactive a)                                        { return new VoltAmpsReactive   (-a.Value              ); }
        /// <summary>
        /// Adding decimal.MaxValue to itself throws OverflowException rather than wrapping.
        /// </summary>
        public static VoltAmpsReactive operator +(VoltAmpsReactive a, VoltAmpsReactive    b)                              { return new VoltAmpsReactive   (a.Value + b.Value     ); }
        public static VoltAmpsReactive operator -(VoltAmpsReactive a, VoltAmpsReactive    b)                              { return new VoltAmpsReactive   (a.Value - b.Value     ); }
        /// <summary>
        /// Ratio of two quantities: Mega / Kilo returns 1000 as a plain decimal. A b with Value 0
        /// throws DivideByZeroException, and a quotient beyond the decimal range throws
        /// OverflowException.
        /// </summary>
        public static decimal operator /(VoltAmpsReactive a, VoltAmpsReactive    b)                         { return                  a.Value / b.Value  ; }
        /// <summary>
        /// Dividing by a plain decimal keeps the type: (3 * Kilo) / 4M has Value 750.
        /// </summary>
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, decimal b)                             { return new VoltAmpsReactive  (a.Value / b            ); }
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, byte b)                                { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, sbyte b)                               { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, ushort b)                              { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, short b)                               { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        /// <summary>
        /// Integer divisors pass through an exact widening cast; dividing by 0 still throws
        /// DivideByZeroException.
        /// </summary>
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, int b)                                 { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, uint b)                                { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, long b)                                { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, ulong b)                               { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, float b)                               { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        /// <summary>
        /// The explicit double-to-decimal cast throws OverflowException for NaN and infinities, and
        /// it yields 0 for magnitudes too small for decimal, which then leads to
        /// DivideByZeroException.
        /// </summary>
        public static VoltAmpsReactive operator /(VoltAmpsReactive a, double b)                              { return new VoltAmpsReactive    (a.Value / (decimal)b ); }
        /// <summary>
        /// Each pair of overloads computes value * a.Value, so 2 * x and x * 2 give the same
        /// result.
        /// </summary>
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, decimal value)                         { return new VoltAmpsReactive    (value * a.Value      ); }
        public static VoltAmpsReactive operator *(decimal value, VoltAmpsReactive a)                         { return new VoltAmpsReactive    (value * a.Value      ); }
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, byte value)                            { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(byte value, VoltAmpsReactive a)                            { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, sbyte value)                           { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(sbyte value, VoltAmpsReactive a)                           { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, ushort value)                          { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(ushort value, VoltAmpsReactive a)                          { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, short value)                           { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(short value, VoltAmpsReactive a)                           { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, uint value)                            { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(uint value, VoltAmpsReactive a)                            { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        /// <summary>
        /// An int factor widens exactly; 3 * Kilo gives Value 3000.
        /// </summary>
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, int value)                             { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(int value, VoltAmpsReactive a)                             { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, ulong value)                           { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(ulong value, VoltAmpsReactive a)                           { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, long value)                            { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(long value, VoltAmpsReactive a)                            { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, float value)                           { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(float value, VoltAmpsReactive a)                           { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        /// <summary>
        /// Double factors are cast to decimal first, so double.NaN throws OverflowException instead
        /// of producing NaN.
        /// </summary>
        public static VoltAmpsReactive operator *(VoltAmpsReactive a, double value)                          { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        public static VoltAmpsReactive operator *(double value, VoltAmpsReactive a)                          { return new VoltAmpsReactive    ((decimal)value * a.Value); }
        /// <summary>
        /// Comparison is numeric, so trailing zeros in the decimal scale don't matter: 2.50M equals
        /// 2.5M.
        /// </summary>
        public static bool        operator ==(VoltAmpsReactive a, VoltAmpsReactive b)                        { return a.Value == b.Value;                    }
        /// <summary>
        /// Gives the opposite of == for every pair, as both compare Value.
        /// </summary>
        public static bool        operator !=(VoltAmpsReactive a, VoltAmpsReactive b)                        { return a.Value != b.Value;                    }
        /// <summary>
        /// Ordering follows the decimal order of Value, with negative values sorting before Zero.
        /// </summary>
        public static bool        operator < (VoltAmpsReactive a, VoltAmpsReactive b)                        { return a.Value <  b.Value;                    }
        public static bool        operator <=(VoltAmpsReactive a, VoltAmpsReactive b)                        { return a.Value <= b.Value;                    }
        public static bool        operator > (VoltAmpsReactive a, VoltAmpsReactive b)                        { return a.Value >  b.Value;                    }
        public static bool        operator >=(VoltAmpsReactive a, VoltAmpsReactive b)                        { return a.Value >= b.Value;                    }
        /// <summary>
        /// A number becomes a quantity in the base unit, without prefix scaling: assigning 2.5M
        /// means 2.5, not 2.5 kilo.
        /// </summary>
        public static implicit    operator VoltAmpsReactive(decimal d)                       { return new VoltAmpsReactive(d);                            }
        public static implicit    operator VoltAmpsReactive(byte    d)                       { return new VoltAmpsReactive(d);                            }
        public static implicit    operator VoltAmpsReactive(sbyte   d)                       { return new VoltAmpsReactive(d);                            }
        public static implicit    operator VoltAmpsReactive(short   d)                       { return new VoltAmpsReactive(d);                            }
        public static implicit    operator VoltAmpsReactive(ushort  d)                       { return new VoltAmpsReactive(d);                            }
        /// <summary>
        /// Integral values convert to decimal exactly, so these conversions never throw.
        /// </summary>
        public static implicit    operator VoltAmpsReactive(int     d)                       { return new VoltAmpsReactive(d);                            }
        public static implicit    operator VoltAmpsReactive(uint    d)                       { return new VoltAmpsReactive(d);                            }
        public static implicit    operator VoltAmpsReactive(long    d)                       { return new VoltAmpsReactive(d);                            }
        public static implicit    operator VoltAmpsReactive(ulong   d)                       { return new VoltAmpsReactive(d);                            }
        /// <summary>
        /// Can throw OverflowException even in an implicit use such as VoltAmpsReactive v =
        /// double.PositiveInfinity;.
        /// </summary>
        public static implicit    operator VoltAmpsReactive(float   d)                       { return new VoltAmpsReactive((decimal)d);                   }
        /// <summary>
        /// The double keeps only a limited number of significant digits when cast, so pass decimal
        /// literals where exact values matter.
        /// </summary>
        public static implicit    operator VoltAmpsReactive(double  d)                       { return new VoltAmpsReactive((decimal)d);                   }

        #endregion

        #region conversion methods

        // Select unit

        public decimal AsDecimal() { return AsDecimal(Unit); }
        /// <summary>
        /// Equivalent to (double)Value, since the divisor is Unit.
        /// </summary>
        public double  AsDouble()  { return AsDouble (Unit); }

        // Select precision

        public decimal AsDecimal(int precision) { return AsDecimal(Unit, precision); }
        /// <summary>
        /// x.AsDouble(1000) binds here, not to the unit overload, and Math.Round then throws
        /// ArgumentOutOfRangeException because 1000 exceeds its limit of 15 digits. To use 1000 as
        /// a unit, pass Kilo or a cast value.
        /// </summary>
        public double  AsDouble (int precision) { return AsDouble (Unit, precision); }

        // Select unit and precision

        public long  AsLong  (                   ) { return AsLong  (Unit);             }
        /// <summary>
        /// Reading with no unit truncates Value toward zero: Value 7.8 gives 7.
        /// </summary>
        public ulong AsULong (                   ) { return AsULong (Unit);             }
        public int   AsInt   (                   ) { return AsInt   (Unit);             }
        public uint  AsUInt  (                   ) { return AsUInt  (Unit);             }
        public short AsShort (                   ) { return AsShort (Unit);             }
        public ushort AsUShort(                  ) { return AsUShort(Unit);             }
        public byte  AsByte  (                   ) { return AsByte  (Unit);             }
        /// <summary>
        /// Value -128.9 truncates to -128 and fits; -129 throws OverflowException.
        /// </summary>
        public sbyte AsSByte (                   ) { return AsSByte (Unit);             }

        #endregion
        #region unit conversion methods

        // Integer precision

        public decimal AsDecimal(VoltAmpsReactive unit, int precision){ return decimal.Round(this / unit, precision, MidpointRounding.AwayFromZero);  }
        /// <summary>
        /// Rounding happens on the double, so a ratio that is an exact decimal midpoint may round
        /// either way after conversion. The decimal overload above rounds exact midpoints away from
        /// zero, for example 1.25 to 1.3 at precision 1.
        /// </summary>
        public double  AsDouble (VoltAmpsReactive unit, int precision){ return          Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);  }

        // No integer precision

        public decimal AsDecimal(VoltAmpsReactive unit        ){ return                        this / unit       ; }
        /// <summary>
        /// A decimal ratio converted to double can't overflow; it can only lose low-order digits.
        /// </summary>
        public double  AsDouble (VoltAmpsReactive unit        ){ return (double )(this / unit)                   ; }
        /// <summary>
        /// The cast truncates toward zero and throws OverflowException outside the long range, in
        /// checked and unchecked contexts alike.
        /// </summary>
        public long    AsLong   (VoltAmpsReactive unit        ){ return (long   )(this / unit)                   ; }
        /// <summary>
        /// For unsigned targets, ratios of -1 or less throw OverflowException, while ratios between
        /// -1 and 0 truncate to 0.
        /// </summary>
        public ulong   AsULong  (VoltAmpsReactive unit        ){ return (ulong  )(this / unit)                   ; }
        public int     AsInt    (VoltAmpsReactive unit        ){ return (int    )(this / unit)                   ; }
        public uint    AsUInt   (VoltAmpsReactive unit        ){ return (uint   )(this / unit)                   ; }
        public short   AsShort  (VoltAmpsReactive unit        ){ return (short  )(this / unit)                   ; }
        public ushort  AsUShort (VoltAmpsReactive unit        ){ return (ushort )(this / unit)                   ; }
        /// <summary>
        /// Example: Value 300 read with Unit throws OverflowException, but read with Deca it gives
        /// 30.
        /// </summary>
        public byte    AsByte   (VoltAmpsReactive unit        ){ return (byte   )(this / unit)                   ; }
        public sbyte   AsSByte  (VoltAmpsReactive unit        ){ return (sbyte  )(this / unit)                   ; }

        // No integer precision with parameter name for exceptions

        public double  AsDouble (string pName, VoltAmpsReactive unit)
        {
            // The only OverflowException possible here comes from the division, when Value is
            // large and unit is small. A DivideByZeroException from a zero unit escapes the catch.
            try       { return (double) (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to double." , pName, this, unit)); }
        }

        /// <summary>
        /// Each named overload repeats the plain conversion inside a try, adding only a message
        /// that names pName and the two operands.
        /// </summary>
        public long    AsLong   (string pName, VoltAmpsReactive unit)
        {
            try       { return (long)    (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to long."   , pName, this, unit)); }
        }

        public ulong   AsULong  (string pName, VoltAmpsReactive unit)
        {
            try       { return (ulong)   (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to ulong."  , pName, this, unit)); }
        }

        public int     AsInt    (string pName, VoltAmpsReactive unit)
        {
            // Example: Value 3000000000 read with Unit exceeds int.MaxValue, so the caught
            // exception is replaced by one naming pName, the value and the unit.
            try       { return (int)     (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to int."    , pName, this, unit)); }
        }

        public uint    AsUInt   (string pName, VoltAmpsReactive unit)
        {
            try       { return (uint)    (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to uint."   , pName, this, unit)); }
        }

        public short   AsShort  (string pName, VoltAmpsReactive unit)
        {
            try       { return (short)   (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to short."  , pName, this, unit)); }
        }

        public ushort  AsUShort (string pName, VoltAmpsReactive unit)
        {
            try       { return (ushort)  (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to ushort." , pName, this, unit)); }
        }

        public byte    AsByte   (string pName, VoltAmpsReactive unit)
        {
            // A byte holds only truncated ratios from 0 to 255; 255.9 becomes 255.
            try       { return (byte)    (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to byte."   , pName, this, unit)); }
        }

        public sbyte   AsSByte  (string pName, VoltAmpsReactive unit)
        {
            // The last word of the message names the target type, so a caller sees which cast
            // failed.
            try       { return (sbyte)   (this / unit); }
            catch (OverflowException) { throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to sbyte."  , pName, this, unit)); }
        }

        #endregion

        public override bool Equals(object obj)
        {
            // Returns false for null and for any boxed type other than VoltAmpsReactive, including
            // an Ohm or a plain decimal holding the same number.
            if (!(obj is VoltAmpsReactive)) 
                return false;
            // Unboxing cannot fail once the is test has passed.
            return Equals((VoltAmpsReactive)obj);
        }

        public bool Equals(VoltAmpsReactive obj)
        {
            // Generic collections call this typed overload through IEquatable; it returns the same
            // answer as ==.
            return this.Value == obj.Value;
        }

        public override int GetHashCode()
        {
            // Decimal hashes numerically equal values alike, so the keys 2.5M and 2.50M find each
            // other in a dictionary.
            return this.Value.GetHashCode();
        }

        public int CompareTo(VoltAmpsReactive other)
        {
            // The sign of the result follows the order of Value, matching < and >, so sorting puts
            // values in ascending order of Value.
            return this.Value.CompareTo(other.Value);
        }
    }
}
