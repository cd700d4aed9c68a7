/*
 * Writes typed field values into a band's byte buffer at fixed offsets and records each write as a
 * register entry in PendingWrites, keyed by the property name with any "get_" or "set_" text
 * removed. Each setter first checks that the field fits inside Bytes, then encodes the value with
 * the recipe's MsgEndianness. A non-null value adds a register entry; a null value drops the entry
 * and writes zeros or retained bits instead. The converter overloads scale unit or TimeSpan values
 * into raw integers and then hand off to the plain setters. SetFieldValue parses text and assigns
 * a property by name through reflection. FindContiguousRegisters chains pending registers that sit
 * back to back in the buffer.
 */
using NodaTime;
using Quanotia.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Quanotia.Units;

namespace Quanotia.Bands
{
    /// <summary>
    /// Base class for writable bands bound to the band type TBand; subclasses expose properties
    /// whose setters call the protected Set methods below.
    /// </summary>
    public abstract class BaseBandWriter<TBand> : DataBackedBand, IBandWriter where TBand : DataBackedBand
    {
        /// <summary>
        /// Maps a register name to the last recorded write for it. Non-null sets add an entry and
        /// null sets remove it, so the map lists exactly the fields currently holding a value.
        /// Dictionary.Add throws if the name is already present.
        /// </summary>
        public Dictionary<string, WriteRegister> PendingWrites { get; } = new Dictionary<string, WriteRegister>();

        protected BaseBandWriter(BandMetadata recipe) : base(recipe, true)
        {
        }

        protected BaseBandWriter(byte[] bytes, BandMetadata recipe) : base(bytes, recipe)
        {
        }

        protected BaseBandWriter(string encodedBytes, BandMetadata recipe) : base(encodedBytes, recipe)
        {
        }

        /// <summary>
        /// Reports the band type given as TBand, which may differ from the writer's own runtime
        /// type.
        /// </summary>
        public Type GetBoundType()
        {
            return typeof(TBand);
        }

        /// <summary>
        /// Assigns a public property of the runtime writer type from text. An empty string or the
        /// literal "null" assigns null, which is valid only for reference or Nullable property
        /// types. Other text is parsed according to the property's type (with Nullable unwrapped)
        /// and then assigned through the property setter, so any Set* call inside that setter runs
        /// as well.
        /// </summary>
        public void SetFieldValue(string fieldName, string value)
        {
            Type bandType = GetType();
            // The lookup uses the runtime subclass, so properties declared by derived writers are
            // found, not only those on this base class.
            PropertyInfo prop = bandType.GetProperty(fieldName);
            if (prop == null)
            {
                throw new Exception("Property " + fieldName + " does not exist in " + bandType.Name + ".");
            }

            // The exact lowercase "null" is treated as no value; "NULL" falls through and is
            // parsed as ordinary text.
            if (string.IsNullOrEmpty(value) || value == "null")
            {
                prop.SetValue(this, null, null);
            }
            else
            {
                Type valueType = prop.PropertyType;

                // while we're at it determine whether the type was nullable
                if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // A Nullable<T> property is converted as its T, so "5" for an int? property
                    // parses as int and is then boxed into the nullable.
                    valueType = valueType.GetGenericArguments().FirstOrDefault();
                }

                if (valueType == typeof(TimeSpan))
                {
                    if (!TimeSpan.TryParse(value, out TimeSpan timeSpanValue))
                    {
                        throw new Exception("Property " + fieldName + " of " + bandType.Name + " expects a valid TimeSpan format.");
                    }

                    prop.SetValue(this, timeSpanValue, null);
                }
                else if (typeof(IUnit).IsAssignableFrom(valueType))
                {
                    // Unit types are read as a decimal with invariant culture, so "12.5" means
                    // twelve and a half whatever the machine locale.
                    decimal decValue = (decimal)Convert.ChangeType(value, typeof(decimal), CultureInfo.InvariantCulture);
                    // The unit type must have a public constructor that takes that decimal;
                    // otherwise Activator throws.
                    object decValueAsIUnit = Activator.CreateInstance(valueType, decValue);

                    prop.SetValue(this, decValueAsIUnit, null);
                }
                else if (valueType.IsEnum)
                {
                    // handle bitmask type enums

                    if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && uint.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint parsed)) //hex
                    {
                        // A hex form such as "0x0A" becomes the number 10 and is handed to
                        // Enum.Parse as the text "10". Flag values not named in the enum are still
                        // accepted this way.
                        var enumValue = Enum.Parse(valueType, $"{parsed}");

                        prop.SetValue(this, enumValue, null);
                    }
                    else
                    {
                        // A comma list such as "Read, Write" is resolved name by name without
                        // regard to case. The values are OR-ed into one int, and that number is
                        // reparsed below as a single enum value.
                        if (value.Contains(","))
                        {
                            Type baseType = valueType.GetEnumUnderlyingType();

                            // Each part is converted to int before the OR, so this path assumes
                            // the combined flags fit in an int.
                            int combinedValue = value.Split(',')
                                .Select(v => Enum.Parse(valueType, v.Trim(), true))
                                .Select(v => (int)Convert.ChangeType(v, typeof(int), CultureInfo.InvariantCulture))
                                .Aggregate((a, e) => a | e);

                            value = $"{combinedValue}";
                        }

                        // Covers plain names, matched case-insensitively, as well as decimal
                        // numbers and the number built by the comma branch.
                        var enumValue = Enum.Parse(valueType, value, true);

                        prop.SetValue(this, enumValue, null);
                    }
                }
                else
                {
                    // All remaining types go through Convert.ChangeType with invariant culture.
                    // Text that cannot be converted throws FormatException or
                    // InvalidCastException.
                    object convertedValue = Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture);

                    prop.SetValue(this, convertedValue, null);
                }
            }
        }

        /// <summary>
        /// Removes every "get_" and "set_" substring, so an accessor method name such as
        /// "set_Power" and the plain "Power" map to the same register key.
        /// </summary>
        protected string RegisterName(string propertyName)
        {
            return propertyName.Replace("get_", "").Replace("set_", "");
        }

        /// <summary>
        /// True when a write is currently recorded for the property, meaning it was set to a
        /// non-null value and not cleared since.
        /// </summary>
        protected bool HasProperty(string propertyName)
        {
            return PendingWrites.ContainsKey(RegisterName(propertyName));
        }

        /// <summary>
        /// Writes a string field using a caller-supplied encoder, which receives the value and the
        /// field length. The encoder is also called when value is null, so it decides which bytes a
        /// cleared field receives.
        /// </summary>
        protected void SetBufS(string propertyName, ushort offsetInBytes, ushort lengthInBytes, string value, Func<string, int, byte[]> encoder)
        {
            var name = RegisterName(propertyName);

            // Checked in int arithmetic, so offset 10 with length 6 needs a buffer of at least 16
            // bytes.
            if (offsetInBytes + lengthInBytes > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + length {lengthInBytes} is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

            var encoded = encoder.Invoke(value, lengthInBytes);
            // CopyTo writes the whole encoded array. Its length, not lengthInBytes, decides how
            // many buffer bytes change, and it throws if that length runs past the end of Bytes.
            encoded.CopyTo(Bytes, offsetInBytes);

            if (value == null)
            {
                PendingWrites.Remove(name);
            }
            else
            {
                // The register keeps the original string rather than the encoded bytes, with the
                // declared length as its size.
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, lengthInBytes, value));
            }
        }

        /// <summary>
        /// Writes a single byte. A null value stores 0 and removes any recorded write for the name.
        /// </summary>
        protected void SetByte(string propertyName, ushort offsetInBytes, byte? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

            Bytes[offsetInBytes] = value ?? default;

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 1, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes a signed 16-bit value in the recipe's byte order. Null stores 0 and clears the
        /// register. A second non-null set under the same name throws from Dictionary.Add.
        /// </summary>
        protected void SetS16(string propertyName, ushort offsetInBytes, short? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 2 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 2 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, value ?? default(short));
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 2, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes an unsigned 16-bit value in the recipe's byte order. Unlike the other setters, a
        /// repeated non-null set is refused with an InvalidOperationException naming both the old
        /// and new values. SetBool and the ushort converter overloads inherit this rule.
        /// </summary>
        protected void SetU16(string propertyName, ushort offsetInBytes, ushort? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 2 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 2 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, value ?? default(ushort));
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                // The check runs after the bytes have been written, so the buffer already holds
                // the new value when the exception is thrown.
                if (PendingWrites.ContainsKey(name))
                {
                    throw new InvalidOperationException($"Value '{name}' has already been set. Overwriting values is strictly discouraged. Please set '{name}' only once. Previous value: {PendingWrites[name].Value}, new value: {value}");
                }

                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 2, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes a 24-bit unsigned field by widening the value to ulong and passing a width of 3
        /// bytes to the shared writer.
        /// </summary>
        protected void SetU24(string propertyName, ushort offsetInBytes, uint? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 3 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 3 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.WriteUInt64(Bytes, offsetInBytes, BandRecipe.MsgEndianness, 3, (ulong)(value ?? default));
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 3, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes a signed 32-bit value occupying 4 bytes; null stores 0 and clears the register.
        /// </summary>
        protected void SetS32(string propertyName, ushort offsetInBytes, int? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 4 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 4 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, value ?? default(int));
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 4, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes an unsigned 32-bit value occupying 4 bytes; null stores 0 and clears the
        /// register.
        /// </summary>
        protected void SetU32(string propertyName, ushort offsetInBytes, uint? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 4 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 4 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, value ?? default(uint));
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 4, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes a 48-bit unsigned field through the same width-based writer as SetU24, with 6
        /// bytes.
        /// </summary>
        protected void SetU48(string propertyName, ushort offsetInBytes, ulong? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 6 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 6 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.WriteUInt64(Bytes, offsetInBytes, BandRecipe.MsgEndianness, 6, value ?? default);
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 6, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes a signed 64-bit value occupying 8 bytes; null stores 0 and clears the register.
        /// </summary>
        protected void SetS64(string propertyName, ushort offsetInBytes, long? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 8 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 8 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, value ?? default(long));
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 8, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes an unsigned 64-bit value occupying 8 bytes; null stores 0 and clears the
        /// register.
        /// </summary>
        protected void SetU64(string propertyName, ushort offsetInBytes, ulong? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 8 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 8 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, value ?? default(ulong));
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 8, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes a 4-byte float; null stores 0.0f and clears the register.
        /// </summary>
        protected void SetFloat(string propertyName, ushort offsetInBytes, float? value)
        {
            var name = RegisterName(propertyName);

            if (offsetInBytes + 4 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 4 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, value ?? default(float));
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 4, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Encodes a boolean as one of two caller-chosen 16-bit codes. For example, with valIfTrue
        /// 1 and valIfFalse 0, true writes 1 and false writes 0. Null passes through as null and
        /// clears the field. Because this goes through SetU16, setting it twice throws.
        /// </summary>
        protected void SetBool(string propertyName, ushort offsetInBytes, bool? value, ushort valIfTrue, ushort valIfFalse)
        {
            var rawValue = value.HasValue ? (value.Value ? valIfTrue : valIfFalse) : (ushort?)null;
            SetU16(propertyName, offsetInBytes, rawValue);
        }

        /// <summary>
        /// Updates only the bits under mask within a 16-bit word and keeps the others. With a
        /// current word 0xABCD, mask 0x00F0, shiftLeft 4 and value 3, the retained part is 0xAB0D,
        /// the new bits are 0x30, and 0xAB3D is written. Null writes 0xAB0D, clearing just the
        /// masked bits.
        /// </summary>
        protected void SetMaskedU16(string propertyName, ushort offsetInBytes, ushort? value, ushort mask, ushort shiftLeft)
        {
            var name = RegisterName(propertyName);
            if (offsetInBytes + 2 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 2 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

            ushort startValue;
#pragma warning disable CS0618 // Type or member is obsolete
            // Reads the word already in the buffer, so several masked fields sharing one word can
            // be set one after another without erasing each other.
            var valueToRetain = (ushort)(GetU16(offsetInBytes) & ~mask); //these bits were ignored
            var valueToWrite = valueToRetain; // obviously with some bits set to 0, but that's ok
#pragma warning restore CS0618 // Type or member is obsolete
            if (value != null)
            {
                // The shift binds tighter than the AND, so the value is shifted first and then
                // trimmed to the mask. Bits that land outside the mask are discarded.
                startValue = (ushort)(value.Value << shiftLeft & mask);

                valueToWrite = (ushort)(startValue | valueToRetain);

                // The register stores the whole combined word, including neighbouring bits, not
                // just this field's value.
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 2, valueToWrite));
            }
            else
            {
                PendingWrites.Remove(name);
            }

#pragma warning disable CS0618 // Type or member is obsolete
            // The write happens after the register update, so a duplicate-name exception from Add
            // leaves the buffer unchanged.
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, valueToWrite);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// 32-bit version of the masked write: retain the bits outside mask, OR in the shifted and
        /// masked value, and write 4 bytes.
        /// </summary>
        protected void SetMaskedU32(string propertyName, ushort offsetInBytes, uint? value, uint mask, ushort shiftLeft)
        {
            var name = RegisterName(propertyName);
            if (offsetInBytes + 4 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 4 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

            uint startValue;
            // GetU32 reads the current 4-byte word at this offset, presumably in the same byte
            // order, so that untouched bits survive.
            var valueToRetain = GetU32(offsetInBytes) & ~mask; //these bits were ignored
            var valueToWrite = valueToRetain; // obviously with some bits set to 0, but that's ok
            if (value != null)
            {
                // Here value is a uint, so bits shifted past bit 31 are lost before the mask is
                // applied.
                startValue = (uint)(value.Value << shiftLeft & mask);

                valueToWrite = startValue | valueToRetain;

                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 4, valueToWrite));
            }
            else
            {
                PendingWrites.Remove(name);
            }

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, valueToWrite);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        // Converters

        protected void SetU16<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit
        {
            // Converts a physical quantity into raw register counts by dividing by the unit step,
            // then casting. For example, 1500 divided by a unit of 10 gives 150. Any fraction is
            // dropped by the integer cast.
            var rawValue = value.HasValue ? ((ushort?)(value.Value.Value / unit.Value)) : (ushort?)null;
            SetU16(propertyName, offsetInBytes, rawValue);
        }

        protected void SetU24<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit
        {
            // Same scaling as above, cast to uint for a 24-bit field; values above 24 bits do not
            // fit the 3 bytes written.
            var rawValue = value.HasValue ? ((uint?)(value.Value.Value / unit.Value)) : (uint?)null;
            SetU24(propertyName, offsetInBytes, rawValue);
        }

        protected void SetU32<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit
        {
            // Scales by the unit step and casts to uint for a 4-byte field.
            var rawValue = value.HasValue ? ((uint?)(value.Value.Value / unit.Value)) : (uint?)null;
            SetU32(propertyName, offsetInBytes, rawValue);
        }

        protected void SetU48<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit
        {
            // Scales by the unit step and casts to ulong for a 6-byte field.
            var rawValue = value.HasValue ? ((ulong?)(value.Value.Value / unit.Value)) : (ulong?)null;
            SetU48(propertyName, offsetInBytes, rawValue);
        }

        protected void SetU64<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit
        {
            // Scales by the unit step and casts to ulong for an 8-byte field.
            var rawValue = value.HasValue ? ((ulong?)(value.Value.Value / unit.Value)) : (ulong?)null;
            SetU64(propertyName, offsetInBytes, rawValue);
        }

        protected void SetS16<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit
        {
            // Signed 16-bit scaling, so negative quantities keep their sign in the raw value.
            var rawValue = value.HasValue ? ((short?)(value.Value.Value / unit.Value)) : (short?)null;
            SetS16(propertyName, offsetInBytes, rawValue);
        }

        protected void SetS32<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit
        {
            // Signed 32-bit scaling by the unit step.
            var rawValue = value.HasValue ? ((int?)(value.Value.Value / unit.Value)) : (int?)null;
            SetS32(propertyName, offsetInBytes, rawValue);
        }

        protected void SetFloat<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit
        {
            // Float scaling keeps fractions: 2.5 divided by a unit of 0.1 gives about 25.
            var rawValue = value.HasValue ? ((float?)(value.Value.Value / unit.Value)) : (float?)null;
            SetFloat(propertyName, offsetInBytes, rawValue);
        }

        protected void SetU16(string propertyName, ushort offsetInBytes, TimeSpan? value, TimeSpan unit)
        {
            // Expresses a duration as a count of unit intervals using whole-tick integer division.
            // For example, 90 seconds with a unit of one minute gives 1.
            var rawValue = value.HasValue ? ((ushort?)(value.Value.Ticks / unit.Ticks)) : (ushort?)null;
            SetU16(propertyName, offsetInBytes, rawValue);
        }

        protected void SetU32(string propertyName, ushort offsetInBytes, TimeSpan? value, TimeSpan unit)
        {
            // Tick quotient cast to uint for a 4-byte duration field.
            var rawValue = value.HasValue ? ((uint?)(value.Value.Ticks / unit.Ticks)) : (uint?)null;
            SetU32(propertyName, offsetInBytes, rawValue);
        }

        protected void SetS16(string propertyName, ushort offsetInBytes, TimeSpan? value, TimeSpan unit)
        {
            // Signed variant, so negative durations produce negative counts.
            var rawValue = value.HasValue ? ((short?)(value.Value.Ticks / unit.Ticks)) : (short?)null;
            SetS16(propertyName, offsetInBytes, rawValue);
        }

        protected void SetS32(string propertyName, ushort offsetInBytes, TimeSpan? value, TimeSpan unit)
        {
            // Signed 32-bit tick quotient.
            var rawValue = value.HasValue ? ((int?)(value.Value.Ticks / unit.Ticks)) : (int?)null;
            SetS32(propertyName, offsetInBytes, rawValue);
        }

        /// <summary>
        /// Packs a timestamp into three 16-bit words, each holding a high byte and a low byte:
        /// (year minus 2000, month), (day, hour), (minute, second). For example, 2024-03-15
        /// 13:45:30 becomes 0x1803, 0x0F0D, 0x2D1E. Null writes three zero words and clears the
        /// register.
        /// </summary>
        protected void SetDateTime(string propertyName, ushort offsetInBytes, DateTime? value)
        {
            var name = RegisterName(propertyName);
            if (offsetInBytes + 6 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 6 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

            // Only the low byte of year minus 2000 survives packing, so the years 2000 to 2255
            // round-trip.
            var v1 = CombineUpperAndLowerBytes((value?.Year - 2000) ?? default, (value?.Month) ?? default);
            var v2 = CombineUpperAndLowerBytes((value?.Day) ?? default, (value?.Hour) ?? default);
            var v3 = CombineUpperAndLowerBytes((value?.Minute) ?? default, (value?.Second) ?? default);

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, (ushort)v1);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 2, BandRecipe.MsgEndianness, (ushort)v2);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 4, BandRecipe.MsgEndianness, (ushort)v3);
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 6, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes a timestamp as six separate 16-bit words: year minus 2000, month, day, hour,
        /// minute, second. The field covers 12 bytes in total, and null writes all zeros.
        /// </summary>
        protected void SetDateTime6BytesSolis(string propertyName, ushort offsetInBytes, DateTime? value)
        {
            var name = RegisterName(propertyName);
            if (offsetInBytes + 12 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 6 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

            // The value != null test already decides the branch, so the inner ?? default is never
            // the source of these zeros.
            var year = value != null ? ((value?.Year - 2000) ?? default) : 0;
            var month = value != null ? (value?.Month ?? default) : 0;
            var day = value != null ? (value?.Day ?? default) : 0;

            var hour = value != null ? (value?.Hour ?? default) : 0;
            var minute = value != null ? (value?.Minute ?? default) : 0;
            var second = value != null ? (value?.Second ?? default) : 0;

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, (ushort)year);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 2, BandRecipe.MsgEndianness, (ushort)month);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 4, BandRecipe.MsgEndianness, (ushort)day);

            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 6, BandRecipe.MsgEndianness, (ushort)hour);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 8, BandRecipe.MsgEndianness, (ushort)minute);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 10, BandRecipe.MsgEndianness, (ushort)second);
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 12, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Writes a timestamp as four 16-bit words: the full year, (month, day), (hour, minute),
        /// (second, day of week). For example, Friday 2024-03-15 13:45:30 becomes 0x07E8, 0x030F,
        /// 0x0D2D, 0x1E05. Day of week uses .NET numbering, where Sunday is 0.
        /// </summary>
        protected void SetDateTime4BytesSAJ(string propertyName, ushort offsetInBytes, DateTime? value)
        {
            var name = RegisterName(propertyName);
            if (offsetInBytes + 8 > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + 6 is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

            var year = value != null ? (value?.Year) ?? default : 0;
            var monthDay = value != null ? CombineUpperAndLowerBytes((value?.Month) ?? default, (value?.Day) ?? default) : 0;
            var hourMinute = value != null ? CombineUpperAndLowerBytes((value?.Hour) ?? default, (value?.Minute) ?? default) : 0;
            // The day-of-week cast is only evaluated when value is non-null, because the outer
            // condition chooses 0 otherwise.
            var secondDOW = value != null ? CombineUpperAndLowerBytes((value?.Second) ?? default, (ushort)(int)value?.DayOfWeek) : 0;

#pragma warning disable CS0618 // Type or member is obsolete
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes, BandRecipe.MsgEndianness, (ushort)year);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 2, BandRecipe.MsgEndianness, (ushort)monthDay);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 4, BandRecipe.MsgEndianness, (ushort)hourMinute);
            Quanotia.Utils.Bytes.Set(Bytes, offsetInBytes + 6, BandRecipe.MsgEndianness, (ushort)secondDOW);
#pragma warning restore CS0618 // Type or member is obsolete

            if (value != null)
            {
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, 8, value));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        // Raw bytes set

        protected void SetRaw(string propertyName, ushort offsetInBytes, IEnumerable<byte> value)
        {
            var arrValue = value?.ToArray();
            var name = RegisterName(propertyName);
            if (offsetInBytes + (arrValue?.Length ?? 0) > Bytes.Length)
            {
                throw new OverflowException($"Target offset {offsetInBytes} + {arrValue?.Length ?? 0} is outside the safe index range of {Bytes.Length} for {GetBandName()}:{name}.");
            }

            arrValue?.CopyTo(Bytes, offsetInBytes);

            if (value != null)
            {
                // The register keeps the copied array, so later changes to the caller's sequence
                // do not alter what was recorded.
                PendingWrites.Add(name, new WriteRegister(name, offsetInBytes, (ushort)arrValue.Length, arrValue));
            }
            else
            {
                PendingWrites.Remove(name);
            }
        }

        /// <summary>
        /// Builds a run of pending registers that follow one another with no gaps. For example,
        /// registers at offset 0 with size 2, offset 2 with size 4, and offset 10 give only the
        /// first two. The run can then be treated as one contiguous span.
        /// </summary>
        protected List<WriteRegister> FindContiguousRegisters(WriteRegister first)
        {
            List<WriteRegister> output = new List<WriteRegister>();
            output.Add(first);

            WriteRegister currentObject = first;
            int endOffset = currentObject.OffsetInBytes + currentObject.SizeInBytes; //the end of our current object
            // Each step looks for a register that starts exactly where the current one ends. If
            // several start there, FirstOrDefault takes whichever the dictionary enumerates first.
            while ((currentObject = PendingWrites.Values.FirstOrDefault(r => r.OffsetInBytes == endOffset)) != null)
            {
                output.Add(currentObject);
                endOffset = currentObject.OffsetInBytes + currentObject.SizeInBytes; //the end of our current object
            }
            return output;
        }

        /// <summary>
        /// Places the low 8 bits of the first argument in the high byte and the low 8 bits of the
        /// second in the low byte. For example, 24 and 3 give 0x1803, while 300 would be trimmed to
        /// 0x2C.
        /// </summary>
        private ushort CombineUpperAndLowerBytes(int upperByte, int lowerByte)
        {
            return (ushort)((upperByte & 0xFF) << 8 | lowerByte & 0xFF);
        }
    }
}
