/*
 * Lets code build a band of a given type field by field. Each constructor hands the base writer
 * the metadata BandForge holds for TBand, and can seed it with a byte array, bytes in string form,
 * or another band's raw data. Callers then record values by property name and byte offset through
 * the typed setters, the dispatching helpers or the public shims. They finish with ConvertToBand,
 * which builds a TBand from the writer's raw data. GetPropertyValue reads back a value recorded so
 * far.
 */
using System;
using System.Collections.Generic;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Bands
{
    /// <summary>
    ///     Use this Writer as a base to construct Bands of any type that don't warrant custom Bands. Allows programmatic
    ///     writes to bands in code.
    ///     Provided as a convenience Base Class around a BaseBandWriter<typeparam name="TBand">TBand</typeparam> that
    ///     allows writes to end up into a target BaseBand.
    /// </summary>
    public class GenericBandWriter<TBand> : BaseBandWriter<TBand>
        where TBand : DataBackedBand, new()
    {
        /// <summary>
        /// Starts with no seed bytes; only the metadata for TBand reaches the base.
        /// </summary>
        public GenericBandWriter()
            : base(BandForge.GetMetadataFor<TBand>())
        {
        }

        /// <summary>
        /// Seeds the writer from bytes in string form; the base constructor does the decoding.
        /// </summary>
        public GenericBandWriter(string encodedBytes)
            : base(encodedBytes, BandForge.GetMetadataFor<TBand>())
        {
        }

        /// <summary>
        /// Seeds the writer from a raw byte array, with the same TBand metadata as the other
        /// constructors.
        /// </summary>
        public GenericBandWriter(byte[] bytes)
            : base(bytes, BandForge.GetMetadataFor<TBand>())
        {
        }

        /// <summary>
        ///     Copies an existing band to initialise.
        /// </summary>
        public GenericBandWriter(TBand band)
            : base(band.GetRawData(), BandForge.GetMetadataFor<TBand>())
        {
        }

        /// <summary>
        ///     Utility function that should be the last method called before saving.
        /// </summary>
        public TBand ConvertToBand()
        {
            // Creates a new TBand from whatever GetRawData returns at this moment, so every setter
            // meant to end up in the band has to run before this call.
            return DataBackedBand.CreateBand<TBand>(GetRawData());
        }

        /// <summary>
        ///     Supports basic types only - byte, short, ushort, int, uint, long, ulong, float, bool (that are paired with a proper property).
        /// </summary>
        public void SetPrimitiveProperty<T>(string propertyName, ushort position, T? value) where T : struct
        {
            // The name comes from the boxed default when value is null, so a null still resolves
            // to T's own name. For example, an int? null boxes 0 and gives Int32, and the matching
            // setter receives a null of its own width.
            var t = value.GetValueOrDefault().GetType().Name;
            // Each case converts the boxed value with the invariant culture into the exact type
            // its setter takes. The key is T itself, so no case narrows the value.
            switch (t)
            {
                case nameof(Byte):
                    SetByte(propertyName, position, value == null
                        ? (byte?)null
                        : Convert.ToByte(value.Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case nameof(Int16):
                    SetS16(propertyName, position, value == null
                        ? (short?)null
                        : Convert.ToInt16(value.Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case nameof(UInt16):
                    SetU16(propertyName, position, value == null
                        ? (ushort?)null
                        : Convert.ToUInt16(value.Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case nameof(Int32):
                    SetS32(propertyName, position, value == null
                        ? (int?)null
                        : Convert.ToInt32(value.Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case nameof(UInt32):
                    SetU32(propertyName, position, value == null
                        ? (uint?)null
                        : Convert.ToUInt32(value.Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case nameof(Int64):
                    SetS64(propertyName, position, value == null
                        ? (long?)null
                        : Convert.ToInt64(value.Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case nameof(UInt64):
                    SetU64(propertyName, position, value == null
                        ? (ulong?)null
                        : Convert.ToUInt64(value.Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case nameof(Single):
                    SetFloat(propertyName, position, value == null
                        ? (float?)null
                        : Convert.ToSingle(value.Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case nameof(Boolean):
                    // A true value is stored as 1 and a false value as 0, through SetBool's
                    // valIfTrue and valIfFalse.
                    SetBool(propertyName, position, value == null
                        ? (bool?)null
                        : Convert.ToBoolean(value.Value, System.Globalization.CultureInfo.InvariantCulture), 1, 0);
                    break;
                case nameof(TimeSpan):
                    // TimeSpan is refused here; the message tells the caller to divide the value's
                    // ticks by a unit's ticks and store the count as an unsigned 16- or 32-bit
                    // value.
                    throw new NotSupportedException("Extract value.Ticks / Unit.Ticks and save as UInt16 or UInt32 instead.");
                default:
                    // Every other struct ends here, double and decimal included. Enums end here
                    // too, because a boxed enum reports its own type name rather than its
                    // underlying type.
                    throw new NotSupportedException(typeof(T).Name + " is not currently a supported primitive for writing to backing Band.");
            }
        }

        /// <summary>
        ///     Supports types/units that Quanotia.Unit has defined - short, ushort, int, uint, float, saves primitive to band.
        /// </summary>
        public void SetUnitProperty<T, TUnit>(string propertyName, ushort position, TUnit? value, TUnit unit)
            where T : struct
            where TUnit : struct, IUnit
        {
            // T only picks the stored width and signedness; the value stays a TUnit and goes, with
            // its unit, to the unit-aware shim of that width. The name comes from typeof(T), so a
            // null value dispatches the same way.
            var t = typeof(T).Name;
            switch (t)
            {
                case nameof(Int16):
                    SetS16(propertyName, position, value, unit);
                    break;
                case nameof(UInt16):
                    SetU16(propertyName, position, value, unit);
                    break;
                case nameof(Int32):
                    SetS32(propertyName, position, value, unit);
                    break;
                case nameof(UInt32):
                    SetU32(propertyName, position, value, unit);
                    break;
                case nameof(Single):
                    SetFloat(propertyName, position, value, unit);
                    break;
                // Byte, Int64, UInt64, Boolean and any other T throw here.
                default:
                    throw new NotSupportedException(typeof(T).Name + " is not currently a supported IUnit backing type.");
            }
        }

        /// <summary>
        ///     Helper to write a string into the Band. Encoder is optional - but default is GW implementation.
        /// </summary>
        public void SetStringProperty(string propertyName, ushort position, ushort length, string value, Func<string, int, byte[]> encoder = null)
        {
            // A null encoder falls back to the default from StringProcessors. The value, field
            // length and encoder then go unchanged to SetBufS.
            encoder = encoder ?? StringProcessors.GoodweEncode;
            SetBufS(propertyName, position, length, value, encoder);
        }

        /// <summary>
        ///     Helper to write a DateTime into the Band.
        /// </summary>
        public void SetDateTimeProperty(string propertyName, ushort position, DateTime? value)
        {
            // Forwards to the SetDateTime shim below, which calls the base; a null value passes
            // through as is.
            SetDateTime(propertyName, position, value);
        }

        public T? GetPropertyValue<T>(string parameterName) where T : struct
        {
            // Returns null when HasProperty reports no entry for the name. Otherwise it casts the
            // Value stored under that name in PendingWrites to T.
            return !HasProperty(parameterName) ? (T?) null : (T) PendingWrites[parameterName].Value;
        }
        #region shims to bandwriter, as otherwise we cannot access these methods externally - there is no way to inherit with more visibility.
        /// <summary>
        /// Each shim hides the base member with new and forwards its arguments unchanged to the
        /// base. SetU8 is only an alias that writes through base.SetByte.
        /// </summary>
        public new void SetU8(string propertyName, ushort offsetInBytes, byte? value) => base.SetByte(propertyName, offsetInBytes, value);

        public new void SetRaw(string propertyName, ushort offsetInBytes, IEnumerable<byte> bytes) => base.SetRaw(propertyName, offsetInBytes, bytes);

        public new void SetBufS(string propertyName, ushort offsetInBytes, ushort lengthInBytes, string value, Func<string, int, byte[]> encoder)
            => base.SetBufS(propertyName, offsetInBytes, lengthInBytes, value, encoder);

        public new void SetByte(string propertyName, ushort offsetInBytes, byte? value) => base.SetByte(propertyName, offsetInBytes, value);

        public new void SetS16(string propertyName, ushort offsetInBytes, short? value) => base.SetS16(propertyName, offsetInBytes, value);

        public new void SetU16(string propertyName, ushort offsetInBytes, ushort? value) => base.SetU16(propertyName, offsetInBytes, value);

        public new void SetU24(string propertyName, ushort offsetInBytes, uint? value) => base.SetU24(propertyName, offsetInBytes, value);

        public new void SetS32(string propertyName, ushort offsetInBytes, int? value) => base.SetS32(propertyName, offsetInBytes, value);

        public new void SetU32(string propertyName, ushort offsetInBytes, uint? value) => base.SetU32(propertyName, offsetInBytes, value);

        public new void SetU48(string propertyName, ushort offsetInBytes, ulong? value) => base.SetU48(propertyName, offsetInBytes, value);

        public new void SetS64(string propertyName, ushort offsetInBytes, long? value) => base.SetS64(propertyName, offsetInBytes, value);

        public new void SetU64(string propertyName, ushort offsetInBytes, ulong? value) => base.SetU64(propertyName, offsetInBytes, value);

        public new void SetFloat(string propertyName, ushort offsetInBytes, float? value) => base.SetFloat(propertyName, offsetInBytes, value);

        /// <summary>
        /// valIfTrue and valIfFalse are the raw numbers stored for true and false;
        /// SetPrimitiveProperty passes 1 and 0.
        /// </summary>
        public new void SetBool(string propertyName, ushort offsetInBytes, bool? value, ushort valIfTrue, ushort valIfFalse) => base.SetBool(propertyName, offsetInBytes, value, valIfTrue, valIfFalse);

        /// <summary>
        /// The masked variants hand the mask and left shift to the base untouched; how they combine
        /// with the stored word is decided there.
        /// </summary>
        public new void SetMaskedU16(string propertyName, ushort offsetInBytes, ushort? value, ushort mask, ushort shiftLeft) => base.SetMaskedU16(propertyName, offsetInBytes, value, mask, shiftLeft);

        public new void SetMaskedU32(string propertyName, ushort offsetInBytes, uint? value, uint mask, ushort shiftLeft) => base.SetMaskedU32(propertyName, offsetInBytes, value, mask, shiftLeft);
        
        /// <summary>
        /// The unit-aware overloads take a value and the IUnit it is measured in; SetUnitProperty
        /// dispatches to these.
        /// </summary>
        public new void SetU16<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit => base.SetU16(propertyName, offsetInBytes, value, unit);

        public new void SetU24<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit => base.SetU24(propertyName, offsetInBytes, value, unit);

        public new void SetU32<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit => base.SetU32(propertyName, offsetInBytes, value, unit);

        public new void SetU48<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit => base.SetU48(propertyName, offsetInBytes, value, unit);

        public new void SetU64<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit => base.SetU64(propertyName, offsetInBytes, value, unit);
        
        public new void SetS16<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit => base.SetS16(propertyName, offsetInBytes, value, unit);

        public new void SetS32<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit => base.SetS32(propertyName, offsetInBytes, value, unit);
        
        public new void SetFloat<T>(string propertyName, ushort offsetInBytes, T? value, T unit) where T : struct, IUnit => base.SetFloat(propertyName, offsetInBytes, value, unit);

        /// <summary>
        /// The TimeSpan overloads pair a duration with a TimeSpan unit and exist only for 16- and
        /// 32-bit fields.
        /// </summary>
        public new void SetU16(string propertyName, ushort offsetInBytes, TimeSpan? value, TimeSpan unit) => base.SetU16(propertyName, offsetInBytes, value, unit);

        public new void SetU32(string propertyName, ushort offsetInBytes, TimeSpan? value, TimeSpan unit) => base.SetU32(propertyName, offsetInBytes, value, unit);
        
        public new void SetS16(string propertyName, ushort offsetInBytes, TimeSpan? value, TimeSpan unit) => base.SetS16(propertyName, offsetInBytes, value, unit);

        public new void SetS32(string propertyName, ushort offsetInBytes, TimeSpan? value, TimeSpan unit) => base.SetS32(propertyName, offsetInBytes, value, unit);
        
        /// <summary>
        /// The three date-time setters differ only in which base method they call; each byte layout
        /// lives in the base.
        /// </summary>
        public new void SetDateTime(string propertyName, ushort offsetInBytes, DateTime? value) => base.SetDateTime(propertyName, offsetInBytes, value);

        public new void SetDateTime6BytesSolis(string propertyName, ushort offsetInBytes, DateTime? value) => base.SetDateTime6BytesSolis(propertyName, offsetInBytes, value);

        public new void SetDateTime4BytesSAJ(string propertyName, ushort offsetInBytes, DateTime? value) => base.SetDateTime4BytesSAJ(propertyName, offsetInBytes, value);

        #endregion
    }
}
