/*
 * Wraps a fixed-length byte array from a device message and decodes fields from it at given
 * offsets. The constructors check that the array length equals the recipe's LengthInBytes, and the
 * recipe also supplies the endianness for every multi-byte read and the three timing durations.
 * Subclasses call the protected getters with offsets, either getting raw integers, scaling them by
 * a unit's Value, or mapping a sentinel raw value to null. Equality and hashing depend only on the
 * byte contents. Static helpers convert packed hour/minute and weekday words in both directions.
 */
namespace Quanotia.Bands
{
    using Newtonsoft.Json;
    using NodaTime;
    using Quanotia.Units;
    using Quanotia.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class DataBackedBand : IBand, IEquatable<DataBackedBand>
    {
        /// <summary>
        /// The caller's array is stored by reference, not copied, so later writes through
        /// SetRawData also change the caller's array. The length check runs after assignment, but a
        /// failing check throws, so no object is returned.
        /// </summary>
        public DataBackedBand(byte[] bytes, BandMetadata recipe)
        {
            this.BandRecipe = recipe;
            this.Bytes = bytes;
            if (bytes.Length != recipe.LengthInBytes)
            {
                throw new ArgumentException($"Unexpected length of data backing band, got {bytes.Length} expected {recipe.LengthInBytes}");
            }
        }

        /// <summary>
        /// Null or empty input is rejected before decoding, and malformed base64 makes Convert
        /// throw FormatException. For example, a recipe of 6 bytes needs an 8-character base64
        /// string.
        /// </summary>
        public DataBackedBand(string encodedBytes, BandMetadata recipe)
        {
            if (string.IsNullOrEmpty(encodedBytes))
            {
                throw new ArgumentException("Not a valid encoded bytes string, must be a base64 encoded set of data for this band type.");
            }

            this.BandRecipe = recipe;
            this.Bytes = System.Convert.FromBase64String(encodedBytes);
            if (this.Bytes.Length != recipe.LengthInBytes)
            {
                throw new ArgumentException($"Unexpected length of data backing band, got {this.Bytes.Length} expected {recipe.LengthInBytes}");
            }
        }

        /// <summary>
        /// Without createBackingArray, Bytes stays null until CreateBand assigns it, so any read
        /// before that throws.
        /// </summary>
        protected DataBackedBand(BandMetadata recipe, bool createBackingArray = false)
        {
            this.BandRecipe = recipe;
            this.Bytes = createBackingArray ? new byte[recipe.LengthInBytes] : null;
        }

        /// <summary>
        /// JsonIgnore on the recipe-derived members keeps them out of AsJsonForLogging output.
        /// </summary>
        [JsonIgnore]
        public virtual NodaTime.Duration TimeToLive => this.BandRecipe.TimeToLive;

        [JsonIgnore]
        public virtual NodaTime.Duration FreshDuration => this.BandRecipe.FreshDuration;

        [JsonIgnore]
        public virtual NodaTime.Duration ReadPeriod => this.BandRecipe.ReadPeriod;

        [JsonIgnore]
        public BandMetadata BandRecipe { get; }

        /// <summary>
        /// The private setter means only these constructors and CreateBand replace the array.
        /// Subclasses change contents through SetRawData.
        /// </summary>
        protected byte[] Bytes { get; private set; }

        /// <summary>
        /// The object initializer sets Bytes after TBand's parameterless constructor runs,
        /// replacing whatever it set. The length is not compared with the recipe here.
        /// </summary>
        public static TBand CreateBand<TBand>(byte[] bytes)
            where TBand : DataBackedBand, new()
        {
            var band = new TBand { Bytes = bytes };
            return band;
        }

        /// <summary>
        /// Convert.FromBase64String throws on null or malformed input before any band is created.
        /// </summary>
        public static TBand CreateBand<TBand>(string dataAsBase64)
            where TBand : DataBackedBand, new()
        {
            var bytes = System.Convert.FromBase64String(dataAsBase64);
            var band = CreateBand<TBand>(bytes);
            return band;
        }

        /// <returns>clone of the underlying raw data</returns>
        public byte[] GetRawData()
        {
            // Clone makes a new array, so callers can modify the result without changing the band.
            return (byte[])this.Bytes.Clone();
        }

        public string ToBase64String()
        {
            return System.Convert.ToBase64String(this.Bytes);
        }

        public virtual string AsJsonForLogging(bool singleLine)
        {
            // singleLine selects Formatting.None. Otherwise the output is indented.
            return JsonConvert.SerializeObject(this, singleLine ? Formatting.None : Formatting.Indented, Serialization.QuanotiaFormattedJsonSettings);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DataBackedBand);
        }

        /// <summary>
        /// Only bytes are compared, so bands of different subclasses or recipes with equal contents
        /// are equal. A null other gives false. A span over a null array is empty, so two bands
        /// with null Bytes compare equal.
        /// </summary>
        public bool Equals(DataBackedBand other)
        {
            return other != null
                && new ReadOnlySpan<byte>(this.Bytes).SequenceEqual(new ReadOnlySpan<byte>(other.Bytes));
        }

        public override int GetHashCode()
        {
            // Equal byte contents give equal base64 strings, which keeps this consistent with
            // Equals.
            return System.Convert.ToBase64String(this.Bytes).GetHashCode();
        }

        protected string GetBandName()
        {
            return this.GetType().Name;
        }

        protected IEnumerable<byte> GetRaw(int start, int length)
        {
            // The sequence is lazy and reads nothing until enumerated. A start or length running
            // past the end yields fewer bytes or none instead of throwing.
            return this.Bytes.Skip(start).Take(length);
        }

        /// <summary>
        /// The decoder receives the whole array plus the start and length, matching the shape of an
        /// Encoding.GetString overload.
        /// </summary>
        protected string GetBufS(int start, int length, Func<byte[], int, int, string> decoder)
        {
            return decoder(this.Bytes, start, length);
        }

        protected byte GetU8(int offset)
        {
            return this.Bytes[offset];
        }

        /// <summary>
        /// Every multi-byte getter passes the recipe's MsgEndianness, so offsets are interpreted in
        /// the message's byte order.
        /// </summary>
        protected short GetS16(int start)
        {
            return this.Bytes.GetInt16(start, this.BandRecipe.MsgEndianness);
        }

        protected ushort GetU16(int offset)
        {
            return this.Bytes.GetUInt16(offset, this.BandRecipe.MsgEndianness);
        }

        protected uint GetU24(int start)
        {
            return this.Bytes.GetUInt24(start, this.BandRecipe.MsgEndianness);
        }

        protected int GetS32(int start)
        {
            return this.Bytes.GetInt32(start, this.BandRecipe.MsgEndianness);
        }

        protected uint GetU32(int start)
        {
            return this.Bytes.GetUInt32(start, this.BandRecipe.MsgEndianness);
        }

        protected ulong GetU48(int start)
        {
            return this.Bytes.GetUInt48(start, this.BandRecipe.MsgEndianness);
        }

        protected ulong GetU64(int start)
        {
            return this.Bytes.GetUInt64(start, this.BandRecipe.MsgEndianness);
        }

        protected ushort GetMaskedU16(int start, ushort mask, ushort shiftRight)
        {
            // The mask is applied before the shift. For example, raw 0x1234, mask 0x0FF0 and shift
            // 4 give 0x0230 >> 4 = 0x23.
            return (ushort)((this.Bytes.GetUInt16(start, this.BandRecipe.MsgEndianness) & mask) >> shiftRight);
        }

        protected uint GetMaskedU32(int start, uint mask, ushort shiftRight)
        {
            return (this.Bytes.GetUInt32(start, this.BandRecipe.MsgEndianness) & mask) >> shiftRight;
        }

        protected float GetFloat(int start)
        {
            return this.Bytes.GetSingle(start, this.BandRecipe.MsgEndianness);
        }

        protected T GetFloat<T>(int start, T unit)
            where T : IUnit, new()
        {
            // Converting float to decimal throws OverflowException for NaN, infinity or
            // out-of-range values.
            return new T { Value = (decimal)this.GetFloat(start) * unit.Value };
        }

        protected T GetU16<T>(int offset, T factor)
            where T : IUnit, new()
        {
            // Only factor.Value is used. For example, raw 2345 with a factor Value of 0.1 gives a
            // new T holding 234.5.
            return new T { Value = (decimal)this.GetU16(offset) * factor.Value };
        }

        protected T GetU24<T>(int offset, T factor)
            where T : IUnit, new()
        {
            return new T { Value = (decimal)this.GetU24(offset) * factor.Value };
        }

        protected T GetU32<T>(int start, T unit)
            where T : IUnit, new()
        {
            return new T { Value = (decimal)this.GetU32(start) * unit.Value };
        }

        protected T GetU48<T>(int start, T unit)
            where T : IUnit, new()
        {
            return new T { Value = (decimal)this.GetU48(start) * unit.Value };
        }

        protected T GetU64<T>(int start, T unit)
            where T : IUnit, new()
        {
            return new T { Value = (decimal)this.GetU64(start) * unit.Value };
        }

        protected TimeSpan GetU16(int start, TimeSpan unit)
        {
            // The raw count multiplies the unit's ticks. For example, raw 90 with
            // TimeSpan.FromSeconds(1) gives 90 seconds.
            return TimeSpan.FromTicks(this.GetU16(start) * unit.Ticks);
        }

        protected TimeSpan GetS16(int start, TimeSpan unit)
        {
            // A negative raw value yields a negative TimeSpan.
            return TimeSpan.FromTicks(this.GetS16(start) * unit.Ticks);
        }

        protected TimeSpan GetU32(int start, TimeSpan unit)
        {
            return TimeSpan.FromTicks(this.GetU32(start) * unit.Ticks);
        }

        protected T GetS16<T>(int offset, T factor)
            where T : IUnit, new()
        {
            return new T { Value = (decimal)this.GetS16(offset) * factor.Value };
        }

        protected T GetS32<T>(int start, T unit)
            where T : IUnit, new()
        {
            return new T { Value = (decimal)this.GetS32(start) * unit.Value };
        }

        protected T? GetU16Nullable<T>(int start, T unit, ushort nullIs)
            where T : struct, IUnit
        {
            ushort raw = this.GetU16(start);
            // The sentinel is compared with the raw value before scaling, so nullIs is given in
            // raw units, for example 0xFFFF.
            return raw == nullIs
                ? (T?)null
                : new T { Value = (decimal)raw * unit.Value };
        }

        protected T? GetU32Nullable<T>(int start, T unit, uint nullIs)
        where T : struct, IUnit
        {
            uint raw = this.GetU32(start);
            return raw == nullIs
                ? (T?)null
                : new T { Value = (decimal)raw * unit.Value };
        }

        protected T? GetS16Nullable<T>(int start, T unit, short nullIs)
            where T : struct, IUnit
        {
            short raw = this.GetS16(start);
            return raw == nullIs
                ? (T?)null
                : new T { Value = (decimal)raw * unit.Value };
        }

        protected T? GetS32Nullable<T>(int start, T unit, int nullIs)
            where T : struct, IUnit
        {
            int raw = this.GetS32(start);
            return raw == nullIs
                ? (T?)null
                : new T { Value = (decimal)raw * unit.Value };
        }

        protected bool GetBool<T>(T current, T valIfTrue, T valIfFalse, bool defaultValue = false)
            where T : IEquatable<T>
        {
            // With defaultValue set, any value other than valIfFalse counts as true. Without
            // it, only valIfTrue counts as true. So a value matching neither gives
            // defaultValue.
            return defaultValue ? !current.Equals(valIfFalse) : current.Equals(valIfTrue);
        }

        /// <summary>
        /// On is 1 and off is 0, and any other value counts as on.
        /// </summary>
        protected bool GetBool(ushort current)
        {
            return this.GetBool(current, (ushort)1, (ushort)0, defaultValue: true);
        }

        protected DateTime GetDateTime(int start)
        {
            // Each word packs two byte-sized fields, read as plain binary values. For example, a
            // year word of 0x1803 gives year 2024 and month 3. Out-of-range fields make the
            // DateTime constructor throw ArgumentOutOfRangeException.
            ushort combinedYear = this.GetU16(start + 0);
            ushort combinedMonth = this.GetU16(start + 2);
            ushort combinedDay = this.GetU16(start + 4);

            // Only the year word is checked. A zero there returns DateTime.MinValue as a no-date
            // value, whatever the other words hold.
            if (combinedYear == 0)
            {
                return DateTime.MinValue;
            }

            var dateTime = new DateTime(
                year: 2000 + this.GetUpperByte(combinedYear), // combined, decimal, low=month, high=year 0-99 + 2000
                month: this.GetLowerByte(combinedYear),
                day: this.GetUpperByte(combinedMonth), // combined, decimal, low=hour, high=day
                hour: this.GetLowerByte(combinedMonth),
                minute: this.GetUpperByte(combinedDay), // combined, decimal, low=second, high=min
                second: this.GetLowerByte(combinedDay),
                DateTimeKind.Utc);

            return dateTime;
        }

        protected DateTime GetDateTime6BytesSolis(int start)
        {
            // Reads six consecutive 16-bit words, 12 bytes from start, each holding one field. The
            // year is offset from 2000.
            ushort year = this.GetU16(start + 0);
            ushort month = this.GetU16(start + 2);
            ushort day = this.GetU16(start + 4);
            ushort hour = this.GetU16(start + 6);
            ushort minute = this.GetU16(start + 8);
            ushort second = this.GetU16(start + 10);

            if (year == 0)
            {
                return DateTime.MinValue;
            }

            var dateTime = new DateTime(
                year: 2000 + year,
                month: month,
                day: day,
                hour: hour,
                minute: minute,
                second: second,
                DateTimeKind.Utc);

            return dateTime;
        }

        protected DateTime GetDateTime4BytesSAJ(int start)
        {
            // The year is used as stored, not offset from 2000. Month and hour come from low
            // bytes, day and minute from high bytes. For example, 0x0F0A gives month 10 and day
            // 15. Only the low byte of the fourth word is used.
            ushort year = this.GetU16(start + 0);
            ushort combineMonthDay = this.GetU16(start + 2);
            ushort combineHourMinute = this.GetU16(start + 4);
            ushort combineSecond = this.GetU16(start + 6);

            // A zero year returns DateTime.MinValue before any other field is validated.
            if (year == 0)
            {
                return DateTime.MinValue;
            }

            var dateTime = new DateTime(
                year: year,
                month: this.GetLowerByte(combineMonthDay),
                day: this.GetUpperByte(combineMonthDay),
                hour: this.GetLowerByte(combineHourMinute),
                minute: this.GetUpperByte(combineHourMinute),
                second: this.GetLowerByte(combineSecond),
                DateTimeKind.Utc);

            return dateTime;
        }


        /// <param name="value">Format HH:MM</param>
        protected static TimeSpan ConvertToTimeSpan700(ushort value)
        {
            // For example, 0x0830 gives 8 hours and 48 minutes. A low byte above 59 just adds more
            // minutes.
            var hours = (value & 0xff00) >> 8;
            var minutes = value & 0x00ff;
            return TimeSpan.FromHours(hours) + TimeSpan.FromMinutes(minutes);
        }

        /// <param name="value">Format HH:MM</param>
        protected static ushort ConvertFromTimeSpan700(TimeSpan value)
        {
            // The modulo drops whole days, and seconds are discarded. For example, 26h15m gives
            // hours 2 and minutes 15, encoded as 0x020F.
            var hours = (int)value.TotalHours % 24;
            var minutes = value.Minutes;
            return (ushort)((hours << 8) | minutes);
        }

        protected static (bool isDaily, byte weekMaskIfNotDaily) ConvertToWorkWeek700(ushort value)
        {
            // Only a high byte of exactly 0xFF means daily. The low byte is returned in both
            // cases.
            var isDaily = (value & 0xff00) == 0xff00;
            var littleBytesMask = (byte)(value & 0x00ff);
            return (isDaily: isDaily, weekMaskIfNotDaily: littleBytesMask);
        }

        protected static ushort ConvertFromWorkWeek700((bool isDaily, byte weekMask) value)
        {
            // Daily writes 0xFF in the high byte, which round-trips through ConvertToWorkWeek700.
            // For example, (true, 0x1F) gives 0xFF1F.
            var daily = (value.isDaily ? 0xff : 0x00);
            byte weekMask = (byte)value.weekMask;
            return (ushort)((daily << 8) | weekMask);
        }

        protected void SetRawData(byte[] raw)
        {
            // The length must match exactly, and the check throws OverflowException. Contents are
            // copied into the existing array, so the array reference never changes.
            if (raw.Length != this.Bytes.Length)
            {
                throw new OverflowException($"Raw data length must match the existing byte array length!");
            }

            raw.CopyTo(this.Bytes, 0);
        }

        /// <summary>
        /// These helpers split a 16-bit word for the packed date formats and do not depend on
        /// endianness, since the word is already assembled.
        /// </summary>
        private byte GetLowerByte(ushort combined)
        {
            return (byte)(combined & 0x00ff);
        }

        private byte GetUpperByte(ushort combined)
        {
            return (byte)((combined & 0xff00) >> 8);
        }
    }
}
