/*
 * Stores a voltage as one decimal number of volts and supplies operators, comparisons and
 * conversions that all work on that number. Built-in numbers turn into a Volt implicitly, and
 * prefix constants such as Milli or Kilo are themselves Volt values used as scales. To read a
 * value out, the As* methods divide by a scale Volt, getting a unitless decimal, then cast or
 * round it. The overloads that take a name rethrow overflow with a message naming the quantity.
 * Equality, hashing and ordering depend on Value alone.
 */
using System;
using Quanotia.Units.Extensions;

namespace Quanotia.Units
{
    public struct Volt : IUnit, IEquatable<Volt>, IComparable<Volt>
    {
        public const string Symbol = "V";
        /// <summary>
        /// Abbreviation aliases Symbol, so both constants hold the same text.
        /// </summary>
        public const string Abbreviation = Symbol;
        /// <summary>
        /// Unit is the default scale for As* overloads given none; dividing by 1 V leaves the volt
        /// count as it is.
        /// </summary>
        public static readonly Volt Unit = 1;
        public static readonly Volt Zero = 0;
        /// <summary>
        /// 10^12 needs the long operand because the product in int would overflow at compile time;
        /// Giga's 10^9 is still below int.MaxValue.
        /// </summary>
        public static readonly Volt Tera = 1000L * 1000 * 1000 * 1000;
        public static readonly Volt Giga = 1000 * 1000 * 1000;
        public static readonly Volt Mega = 1000 * 1000;
        public static readonly Volt Kilo = 1000;
        public static readonly Volt Hecto = 100;
        public static readonly Volt Deca = 10;
        public static readonly Volt Deci = 0.1M;
        public static readonly Volt Centi = 0.01M;
        public static readonly Volt Milli = 0.001M;
        /// <summary>
        /// These explicit members expose Value through IUnit, including a setter the public
        /// property keeps private; a Volt cast to IUnit is boxed, so assigning there leaves the
        /// original variable unchanged.
        /// </summary>
        decimal IUnit.Value { get => Value; set => Value = value; }
        string IUnit.Symbol => Symbol;
        public decimal Value {get; private set;}

        /// <summary>
        /// ": this()" assigns every field its default first, which lets the constructor set the
        /// auto-property under the definite-assignment rules for structs.
        /// </summary>
        public Volt(decimal value) : this()
        {
            Value = value;
        }
        public override string ToString()
        {
            // Formats with two decimal places through the ToString(int) extension in
            // Quanotia.Units.Extensions.
            return this.ToString(2);
        }
        public static Volt operator +(Volt a) => a;
        public static Volt operator -(Volt a) => new Volt(-a.Value);
        public static Volt operator +(Volt a, Volt b)
            => new Volt(a.Value + b.Value);
        public static Volt operator -(Volt a, Volt b)
            => new Volt(a.Value - b.Value);
        /// <summary>
        /// Volt divided by Volt is dimensionless and returns decimal, e.g. 1.5 V / Milli = 1500;
        /// all As* methods rely on this. A zero divisor throws DivideByZeroException.
        /// </summary>
        public static decimal operator /(Volt a, Volt b)
            => a.Value / b.Value;
        /// <summary>
        /// Dividing by a number keeps volts; integer divisors widen to decimal exactly.
        /// </summary>
        public static Volt operator /(Volt a, decimal b)
            => new Volt(a.Value / b);
        public static Volt operator /(Volt a, byte b)
            => new Volt(a.Value / b);
        public static Volt operator /(Volt a, sbyte b)
            => new Volt(a.Value / b);
        public static Volt operator /(Volt a, ushort b)
            => new Volt(a.Value / b);
        public static Volt operator /(Volt a, short b)
            => new Volt(a.Value / b);
        public static Volt operator /(Volt a, int b)
            => new Volt(a.Value / b);
        public static Volt operator /(Volt a, uint b)
            => new Volt(a.Value / b);
        public static Volt operator /(Volt a, long b)
            => new Volt(a.Value / b);
        public static Volt operator /(Volt a, ulong b)
            => new Volt(a.Value / b);
        /// <summary>
        /// Floating divisors are cast to decimal first: NaN, infinity or too large a magnitude
        /// throws OverflowException, and 0.0 then throws DivideByZeroException.
        /// </summary>
        public static Volt operator /(Volt a, float b)
            => new Volt(a.Value / (decimal)b);
        public static Volt operator /(Volt a, double b)
            => new Volt(a.Value / (decimal)b);
        /// <summary>
        /// Products are decimal and throw OverflowException past decimal range; both operand orders
        /// exist so 2 * v and v * 2 both compile.
        /// </summary>
        public static Volt operator *(Volt a, decimal value)
            => new Volt(value * a.Value);
        public static Volt operator *(decimal value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, byte value)
            => new Volt(value * a.Value);
        public static Volt operator *(byte value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, sbyte value)
            => new Volt(value * a.Value);
        public static Volt operator *(sbyte value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, ushort value)
            => new Volt(value * a.Value);
        public static Volt operator *(ushort value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, short value)
            => new Volt(value * a.Value);
        public static Volt operator *(short value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, uint value)
            => new Volt(value * a.Value);
        public static Volt operator *(uint value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, int value)
            => new Volt(value * a.Value);
        public static Volt operator *(int value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, ulong value)
            => new Volt(value * a.Value);
        public static Volt operator *(ulong value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, long value)
            => new Volt(value * a.Value);
        public static Volt operator *(long value, Volt a)
            => new Volt(value * a.Value);
        public static Volt operator *(Volt a, float value)
            => new Volt((decimal)value * a.Value);
        public static Volt operator *(float value, Volt a)
            => new Volt((decimal)value * a.Value);
        public static Volt operator *(Volt a, double value)
            => new Volt((decimal)value * a.Value);
        public static Volt operator *(double value, Volt a)
            => new Volt((decimal)value * a.Value);

        /// <summary>
        /// Comparison is on the decimal values, so trailing zeros make no difference: 5.0 V and
        /// 5.00 V are equal.
        /// </summary>
        public static bool operator == (Volt a, Volt b)
            => a.Value == b.Value;
        public static bool operator != (Volt a, Volt b)
            => a.Value != b.Value;
        public static bool operator < (Volt a, Volt b)
            => a.Value < b.Value;
        public static bool operator <= (Volt a, Volt b)
            => a.Value <= b.Value;
        public static bool operator > (Volt a, Volt b)
            => a.Value > b.Value;
        public static bool operator >= (Volt a, Volt b)
            => a.Value >= b.Value;

        /// <summary>
        /// These conversions let literals mix with Volt, e.g. v - 1 means v minus 1 V and Volt x =
        /// 230 stores 230 V.
        /// </summary>
        public static implicit operator Volt(decimal d)
        {
            return new Volt(d);
        }

        public static implicit operator Volt(byte d)
        {
            return new Volt(d);
        }

        public static implicit operator Volt(sbyte d)
        {
            return new Volt(d);
        }

        public static implicit operator Volt(short d)
        {
            return new Volt(d);
        }

        public static implicit operator Volt(ushort d)
        {
            return new Volt(d);
        }

        public static implicit operator Volt(int d)
        {
            return new Volt(d);
        }

        public static implicit operator Volt(uint d)
        {
            return new Volt(d);
        }

        public static implicit operator Volt(long d)
        {
            return new Volt(d);
        }

        public static implicit operator Volt(ulong d)
        {
            return new Volt(d);
        }

        /// <summary>
        /// Float and double sources go through an explicit decimal cast that can throw
        /// OverflowException and keeps about 7 or 15 significant digits.
        /// </summary>
        public static implicit operator Volt(float d)
        {
            return new Volt((decimal)d);
        }

        public static implicit operator Volt(double d)
        {
            return new Volt((decimal)d);
        }

        /// <summary>
        /// With no scale given, Unit is used, so AsDecimal() returns Value unchanged and
        /// AsDouble(2) rounds the volt count to two places.
        /// </summary>
        public decimal AsDecimal() => AsDecimal(Unit);
        public double AsDouble() => AsDouble(Unit);
        public decimal AsDecimal(int precision) => AsDecimal(Unit, precision);
        public double AsDouble(int precision) => AsDouble(Unit, precision);

        public long AsLong() => AsLong(Unit);
        public ulong AsULong() => AsULong(Unit);
        public int AsInt() => AsInt(Unit);
        public uint AsUInt() => AsUInt(Unit);
        public short AsShort() => AsShort(Unit);
        public ushort AsUShort() => AsUShort(Unit);
        public byte AsByte() => AsByte(Unit);
        public sbyte AsSByte() => AsSByte(Unit);

        /// <summary>
        /// Midpoints round away from zero: 0.0125 V with Milli gives 12.5, and precision 0 yields
        /// 13. decimal.Round throws ArgumentOutOfRangeException for precision outside 0 to 28.
        /// </summary>
        public decimal AsDecimal(Volt unit, int precision) => decimal.Round(this / unit, precision, MidpointRounding.AwayFromZero);
        /// <summary>
        /// The decimal ratio becomes a double before rounding, so ties depend on the binary value,
        /// and Math.Round allows only precision 0 to 15.
        /// </summary>
        public double AsDouble(Volt unit, int precision) => Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);

        public decimal AsDecimal(Volt unit) => this / unit;
        public double AsDouble(Volt unit) => (double)(this / unit);


        /// <summary>
        /// Integral results truncate the ratio toward zero, e.g. 1.9 V in AsInt() gives 1, and
        /// throw OverflowException when the truncated value does not fit, e.g. -1 V in AsUInt().
        /// </summary>
        public long AsLong(Volt unit) => (long)(this / unit);
        public ulong AsULong(Volt unit) => (ulong)(this / unit);
        public int AsInt(Volt unit) => (int)(this / unit);
        public uint AsUInt(Volt unit) => (uint)(this / unit);
        public short AsShort(Volt unit) => (short)(this / unit);
        public ushort AsUShort(Volt unit) => (ushort)(this / unit);
        public byte AsByte(Volt unit) => (byte)(this / unit);
        public sbyte AsSByte(Volt unit) => (sbyte)(this / unit);

        /// <summary>
        /// Each named overload wraps the matching conversion in try/catch and turns an
        /// OverflowException into a new one that names pName and shows both operands through
        /// ToString; DivideByZeroException propagates as it is, and the original exception is not
        /// kept as InnerException.
        /// </summary>
        public double AsDouble(string pName, Volt unit)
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

        public long AsLong(string pName, Volt unit)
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

        public ulong AsULong(string pName, Volt unit)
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

        public int AsInt(string pName, Volt unit)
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

        public uint AsUInt(string pName, Volt unit)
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

        public short AsShort(string pName, Volt unit)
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

        public ushort AsUShort(string pName, Volt unit)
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

        public byte AsByte(string pName, Volt unit)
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

        public sbyte AsSByte(string pName, Volt unit)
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
        /// This parses as (obj is Volt) == false, so null and boxed values of other types, a
        /// Frequency included, compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Volt == false)
                return false;
            return Equals((Volt)obj);
        }

        public bool Equals(Volt obj)
        {
            return this.Value == obj.Value;
        }

        /// <summary>
        /// The hash comes from Value only, in step with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Sorting uses the decimal ordering of Value, matching the relational operators.
        /// </summary>
        public int CompareTo(Volt other)
        {
            return Value.CompareTo(other.Value);
        }
    }
}
