/*
 * Wraps a decimal amount of volt-amperes in a value type, so arithmetic, comparison and conversion
 * keep the unit attached. Values come in through the constructor or through implicit conversions
 * from decimal, the eight integer types and float or double. For float and double, the decimal
 * cast throws OverflowException on NaN, infinity or values outside decimal's range. Scale
 * constants such as Kilo act as divisors in the AsX(unit) methods, which divide this amount by the
 * unit and then round or cast. The parameterless AsX methods call those with Unit. Equality,
 * hashing and ordering all use Value alone.
 */
using System;
using Quanotia.Units.Extensions;
namespace Quanotia.Units
{
    /// <summary>
    /// Units of Volt-ampere
    /// </summary>
    public struct VoltAmps : IUnit, IEquatable<VoltAmps>, IComparable<VoltAmps>
    {
        /// <summary>
        /// Unit is 1 VA and is the divisor the parameterless AsX methods use, so they work on Value
        /// itself before any rounding or casting.
        /// </summary>
        public static readonly VoltAmps Unit = (VoltAmps)1;
        public static readonly VoltAmps Zero = (VoltAmps)0;
        /// <summary>
        /// Each scale constant holds its factor in VA, so dividing an amount by one gives the count
        /// in that scale. For example, 2500 VA / Kilo = 2.5.
        /// </summary>
        public static readonly VoltAmps Tera = (VoltAmps)1e12m;
        public static readonly VoltAmps Giga = (VoltAmps)1e9m;
        public static readonly VoltAmps Mega = (VoltAmps)1e6m;
        public static readonly VoltAmps Kilo = (VoltAmps)1e3m;
        public static readonly VoltAmps Hecto = (VoltAmps)100m;
        public static readonly VoltAmps Deca = (VoltAmps)10m;
        /// <summary>
        /// The fractional scales use decimal literals, so 1e-3m is exact and AsDecimal(Milli) of
        /// 0.25 VA returns exactly 250.
        /// </summary>
        public static readonly VoltAmps Deci = (VoltAmps)1e-1m;
        public static readonly VoltAmps Centi = (VoltAmps)1e-2m;
        public static readonly VoltAmps Milli = (VoltAmps)1e-3m;

        public const string Symbol = "VA";

        /// <summary>
        /// Explicit IUnit implementation backed by Value. Through a boxed IUnit, the setter changes
        /// only the boxed copy, not the struct variable it was boxed from.
        /// </summary>
        decimal IUnit.Value
        {
            get => Value;
            set => Value = value;
        }
        string IUnit.Symbol => Symbol;

        /// <summary>
        /// The private setter means code outside the struct can change Value only through the IUnit
        /// setter.
        /// </summary>
        public decimal Value { get; private set; }

        public VoltAmps(decimal value)
        {
            Value = value;
        }

        public override string ToString()
        {
            // The struct declares no ToString(int), so this call resolves to an extension method
            // imported from Quanotia.Units.Extensions.
            return this.ToString(2);
        }

        public static VoltAmps operator +(VoltAmps a)
            => a;

        public static VoltAmps operator -(VoltAmps a)
            => new VoltAmps(-a.Value);

        public static VoltAmps operator +(VoltAmps a,
                                         VoltAmps b)
            => new VoltAmps(a.Value + b.Value);

        public static VoltAmps operator -(VoltAmps a,
                                             VoltAmps b)
            => new VoltAmps(a.Value - b.Value);

        /// <summary>
        /// Dividing two amounts gives a plain decimal ratio, not VoltAmps. A zero divisor throws
        /// DivideByZeroException, and each AsX(unit) method inherits that because they all divide
        /// through here.
        /// </summary>
        public static decimal operator /(VoltAmps a,
                                       VoltAmps b)
            => a.Value / b.Value;

        /// <summary>
        /// Scalar division keeps the unit. Integer divisors widen to decimal, so 10 VA / 4 = 2.5 VA
        /// rather than integer division.
        /// </summary>
        public static VoltAmps operator /(VoltAmps a, decimal b)
           => new VoltAmps(a.Value / b);
        public static VoltAmps operator /(VoltAmps a, byte b)
           => new VoltAmps(a.Value / b);
        public static VoltAmps operator /(VoltAmps a, sbyte b)
            => new VoltAmps(a.Value / b);
        public static VoltAmps operator /(VoltAmps a, ushort b)
            => new VoltAmps(a.Value / b);
        public static VoltAmps operator /(VoltAmps a, short b)
            => new VoltAmps(a.Value / b);
        public static VoltAmps operator /(VoltAmps a, int b)
            => new VoltAmps(a.Value / b);
        public static VoltAmps operator /(VoltAmps a, uint b)
            => new VoltAmps(a.Value / b);
        public static VoltAmps operator /(VoltAmps a, long b)
            => new VoltAmps(a.Value / b);
        public static VoltAmps operator /(VoltAmps a, ulong b)
            => new VoltAmps(a.Value / b);
        /// <summary>
        /// Float and double divisors are cast to decimal before dividing. NaN, infinities or
        /// magnitudes outside decimal range throw OverflowException, and 0 throws
        /// DivideByZeroException.
        /// </summary>
        public static VoltAmps operator /(VoltAmps a, float b)
            => new VoltAmps(a.Value / (decimal)b);
        public static VoltAmps operator /(VoltAmps a, double b)
            => new VoltAmps(a.Value / (decimal)b);

        /// <summary>
        /// Multiplication is declared both ways round for each scalar type, so 3 * x and x * 3 both
        /// compile. The product is computed in decimal and throws OverflowException past decimal's
        /// limit of about 7.9e28.
        /// </summary>
        public static VoltAmps operator *(VoltAmps a, decimal value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(decimal value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(VoltAmps a, byte value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(byte value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(VoltAmps a, sbyte value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(sbyte value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(VoltAmps a, ushort value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(ushort value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(VoltAmps a, short value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(short value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(VoltAmps a, uint value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(uint value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(VoltAmps a, int value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(int value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(VoltAmps a, ulong value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(ulong value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(VoltAmps a, long value)
            => new VoltAmps(value * a.Value);
        public static VoltAmps operator *(long value, VoltAmps a)
            => new VoltAmps(value * a.Value);
        /// <summary>
        /// The float or double factor is cast to decimal first, with the same OverflowException
        /// cases as the division overloads.
        /// </summary>
        public static VoltAmps operator *(VoltAmps a, float value)
            => new VoltAmps((decimal)value * a.Value);
        public static VoltAmps operator *(float value, VoltAmps a)
            => new VoltAmps((decimal)value * a.Value);
        public static VoltAmps operator *(VoltAmps a, double value)
            => new VoltAmps((decimal)value * a.Value);
        public static VoltAmps operator *(double value, VoltAmps a)
            => new VoltAmps((decimal)value * a.Value);

        /// <summary>
        /// Equality compares decimal values, so trailing zeros don't matter: 1.0 VA == 1.00 VA.
        /// </summary>
        public static bool operator ==(VoltAmps a,
                                       VoltAmps b)
            => a.Value == b.Value;

        public static bool operator !=(VoltAmps a,
                                       VoltAmps b)
            => a.Value != b.Value;

        /// <summary>
        /// Ordering operators compare Value directly and agree with CompareTo below.
        /// </summary>
        public static bool operator <(VoltAmps a,
                                      VoltAmps b)
            => a.Value < b.Value;

        public static bool operator <=(VoltAmps a,
                                       VoltAmps b)
            => a.Value <= b.Value;

        public static bool operator >(VoltAmps a,
                                      VoltAmps b)
            => a.Value > b.Value;

        public static bool operator >=(VoltAmps a,
                                       VoltAmps b)
            => a.Value >= b.Value;

        /// <summary>
        /// The implicit conversions let plain numbers stand where VoltAmps is expected, as in
        /// VoltAmps x = 5. The scale constants above rely on them too.
        /// </summary>
        public static implicit operator VoltAmps(decimal d) => new VoltAmps(d);
        public static implicit operator VoltAmps(byte d) => new VoltAmps(d);
        public static implicit operator VoltAmps(sbyte d) => new VoltAmps(d);
        public static implicit operator VoltAmps(short d) => new VoltAmps(d);
        public static implicit operator VoltAmps(ushort d) => new VoltAmps(d);
        public static implicit operator VoltAmps(int d) => new VoltAmps(d);
        public static implicit operator VoltAmps(uint d) => new VoltAmps(d);
        public static implicit operator VoltAmps(long d) => new VoltAmps(d);
        public static implicit operator VoltAmps(ulong d) => new VoltAmps(d);
        /// <summary>
        /// Implicit conversion from float or double can throw, even though implicit conversions
        /// usually can't, because the decimal cast rejects NaN, infinity and out-of-range values.
        /// </summary>
        public static implicit operator VoltAmps(float d) => new VoltAmps((decimal)d);
        public static implicit operator VoltAmps(double d) => new VoltAmps((decimal)d);

        #region AsX

        /// <summary>
        /// This VoltAmps amount, converted to decimal.
        /// </summary>
        public decimal AsDecimal()
        {
            // Unit is 1, so this returns Value unchanged.
            return AsDecimal(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'double'.
        /// </summary>
        public double AsDouble()
        {
            // Decimal keeps up to 28-29 significant digits while double holds about 15-17, so long
            // fractions can lose their trailing digits here.
            return AsDouble(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to decimal with specified precision.
        /// </summary>
        public decimal AsDecimal(int precision)
        {
            // Rounds Value with MidpointRounding.AwayFromZero, so 1.005 at precision 2 gives 1.01
            // and -1.005 gives -1.01.
            return AsDecimal(VoltAmps.Unit, precision);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'double'.
        /// </summary>
        /// <param name="precision">Precision.</param>
        public double AsDouble(int precision)
        {
            return AsDouble(VoltAmps.Unit, precision);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'long', ignoring precision errors.
        /// </summary>
        public long AsLong()
        {
            // The cast truncates toward zero, so 2.9 VA gives 2 and -2.9 gives -2. Values outside
            // long's range throw OverflowException.
            return AsLong(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'ulong', ignoring precision errors.
        /// </summary>
        public ulong AsULong()
        {
            // A truncated result below zero or above ulong's maximum throws OverflowException.
            return AsULong(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'int', ignoring precision errors.
        /// </summary>
        public int AsInt()
        {
            // Truncates toward zero. Results outside int's range of about ±2.1e9 throw
            // OverflowException.
            return AsInt(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'uint', ignoring precision errors.
        /// </summary>
        public uint AsUInt()
        {
            // A truncated result below zero throws OverflowException, as with AsULong.
            return AsUInt(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'short', ignoring precision errors.
        /// </summary>
        public short AsShort()
        {
            // Short holds only -32768 to 32767 after truncation, so 40000 VA throws
            // OverflowException.
            return AsShort(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'ushort', ignoring precision errors.
        /// </summary>
        public ushort AsUShort()
        {
            // Ushort holds 0 to 65535 after truncation.
            return AsUShort(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'byte', ignoring precision errors.
        /// </summary>
        public byte AsByte()
        {
            // Byte holds 0 to 255 after truncation, so 255.9 VA gives 255 and 256 throws
            // OverflowException.
            return AsByte(VoltAmps.Unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'sbyte', ignoring precision errors.
        /// </summary>
        public sbyte AsSByte()
        {
            // Sbyte holds -128 to 127 after truncation.
            return AsSByte(VoltAmps.Unit);
        }

        #endregion
        #region AsX(unit)

        /// <summary>
        /// This VoltAmps amount, converted to decimal with specified precision.
        /// </summary>
        public decimal AsDecimal(VoltAmps unit, int precision)
        {
            // Divides by unit, then rounds the exact decimal ratio. For example, 1250 VA in Kilo
            // at precision 1 is 1.25, which rounds away from zero to 1.3. A precision outside 0 to
            // 28 throws ArgumentOutOfRangeException.
            return Math.Round(this / unit, precision, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// This VoltAmps amount, converted to 'double'.
        /// </summary>
        /// <param name="precision">Precision.</param>
        public double AsDouble(VoltAmps unit, int precision)
        {
            // The ratio becomes a double before rounding, so precision must be 0 to 15. The
            // midpoint test also works on the double value, which may not sit exactly on a .5.
            return Math.Round((double)(this / unit), precision, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public decimal AsDecimal(VoltAmps unit)
        {
            // Returns the exact decimal ratio with no rounding, e.g. 1500 VA / Kilo = 1.5.
            return this / unit;
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public double AsDouble(VoltAmps unit)
        {
            return (double)(this / unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public long AsLong(VoltAmps unit)
        {
            // Truncates the ratio, so 1999 VA as Kilo gives 1, not 2.
            return (long)(this / unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public ulong AsULong(VoltAmps unit)
        {
            // A negative ratio that truncates below zero throws OverflowException.
            return (ulong)(this / unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public int AsInt(VoltAmps unit)
        {
            // Overflow can come from the division itself as well as the cast. For example, 1e26 VA
            // / Milli is 1e29, which is beyond decimal's range.
            return (int)(this / unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public uint AsUInt(VoltAmps unit)
        {
            return (uint)(this / unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public short AsShort(VoltAmps unit)
        {
            // Small scales make short's range easy to exceed. For example, 40 VA as Milli is 40000
            // and throws OverflowException.
            return (short)(this / unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public ushort AsUShort(VoltAmps unit)
        {
            return (ushort)(this / unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public byte AsByte(VoltAmps unit)
        {
            // Byte holds 0 to 255 after truncation, so 0.3 VA as Milli gives 255.9... only up to
            // 0.2559 VA; 0.3 VA as Milli is 300 and throws.
            return (byte)(this / unit);
        }

        /// <summary>
        /// This VoltAmps amount, converted to unit.
        /// </summary>
        public sbyte AsSByte(VoltAmps unit)
        {
            return (sbyte)(this / unit);
        }

        /// <summary>
        /// Same conversion as AsDouble(unit), except that an OverflowException is rethrown with
        /// pName and both amounts in the message. The decimal-to-double cast itself can't overflow,
        /// so this only catches an overflowing division, such as a huge amount over Milli.
        /// DivideByZeroException is not caught.
        /// </summary>
        public double AsDouble(string pName, VoltAmps unit)
        {
            try
            {
                return (double)(this / unit);
            }
            catch (OverflowException)
            {
                // The amounts in the message are written through ToString(), so they appear
                // rounded to two places by the extension overload. The new exception carries no
                // inner exception.
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to double.", pName, this, unit));
            }
        }

        public long AsLong(string pName, VoltAmps unit)
        {
            try
            {
                // An OverflowException from either the division or the long cast is caught and
                // replaced with a message naming pName.
                return (long)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to long.", pName, this, unit));
            }
        }

        public ulong AsULong(string pName, VoltAmps unit)
        {
            try
            {
                // Negative truncated results land in the catch and are reported with pName.
                return (ulong)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to ulong.", pName, this, unit));
            }
        }

        public int AsInt(string pName, VoltAmps unit)
        {
            try
            {
                // Same pattern as AsLong(pName, unit), checked against int's range.
                return (int)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to int.", pName, this, unit));
            }
        }

        public uint AsUInt(string pName, VoltAmps unit)
        {
            try
            {
                // Same pattern, with a truncated result below zero also landing in the catch.
                return (uint)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to uint.", pName, this, unit));
            }
        }

        public short AsShort(string pName, VoltAmps unit)
        {
            try
            {
                // Same pattern, checked against short's range of -32768 to 32767.
                return (short)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to short.", pName, this, unit));
            }
        }

        public ushort AsUShort(string pName, VoltAmps unit)
        {
            try
            {
                // Same pattern, checked against ushort's range of 0 to 65535.
                return (ushort)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to ushort.", pName, this, unit));
            }
        }

        public byte AsByte(string pName, VoltAmps unit)
        {
            try
            {
                // Same pattern, checked against byte's range of 0 to 255.
                return (byte)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to byte.", pName, this, unit));
            }
        }

        public sbyte AsSByte(string pName, VoltAmps unit)
        {
            try
            {
                // Same pattern, checked against sbyte's range of -128 to 127.
                return (sbyte)(this / unit);
            }
            catch (OverflowException)
            {
                throw new OverflowException(string.Format("Can't convert {0}: {1} / {2} to sbyte.", pName, this, unit));
            }
        }

        #endregion

        public override bool Equals(object obj)
        {
            // Only a boxed VoltAmps can match. A boxed decimal with the same number returns false,
            // despite the implicit conversion, and null returns false.
            if (!(obj is VoltAmps))
            {
                return false;
            }
            return Equals((VoltAmps)obj);
        }

        public bool Equals(VoltAmps obj)
        {
            // Compares decimals by value, so scale differences like 2.0 and 2.00 are equal.
            return Value == obj.Value;
        }

        public override int GetHashCode()
        {
            // Decimal gives equal values equal hashes, including 1.0 and 1.00, so hashing agrees
            // with Equals.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Matches the &lt; and &gt; operators. default(VoltAmps) has Value 0 and sorts the same as
        /// Zero.
        /// </summary>
        public int CompareTo(VoltAmps other) => Value.CompareTo(other.Value);
    }
}
