/*
 * Holds an immutable description of one band. It records the class the band maps to and two
 * delegates: one builds a band from a string, the other rebuilds a data frame from a
 * TelemetryFrame at an Instant. It also records the device address, read method, register window,
 * byte order and three NodaTime durations. Values are set once in the constructor and only read
 * afterwards. Equals and GetHashCode use the same subset of fields.
 */
using NodaTime;
using Quanotia.Utils;
using System;
using System.Collections.Generic;

namespace Quanotia.Bands
{
    public struct BandMetadata : IEquatable<BandMetadata>
    {
        /// <summary>
        /// Copies each argument straight into its property with no checks, so null delegates, a
        /// null source identifier or zero lengths are stored as given.
        /// </summary>
        public BandMetadata(Type bandClass, Func<string,DataBackedBand> createBandHelper, Func<TelemetryFrame,Instant,IDataFrame<DataBackedBand>> rehydrateFrameHelper, byte deviceAddress, BandReadMethod readMethod, string sourceIdentifier, ushort fileNumber, ushort baseAddress, ushort lengthInBytes, byte bytesPerRegister, Endianness endianness, bool hasReadRegisters, bool hasWriteRegisters, Duration timeToLive, Duration freshDuration, Duration readPeriod)
        {
            BandClass = bandClass;
            CreateBandHelper = createBandHelper;
            RehydrateFrameHelper = rehydrateFrameHelper;
            DeviceAddress = deviceAddress;
            SourceIdentifier = sourceIdentifier;
            ReadMethod = readMethod;
            FileNumber = fileNumber;
            BaseAddress = baseAddress;
            LengthInBytes = lengthInBytes;
            BytesPerRegister = bytesPerRegister;
            MsgEndianness = endianness;
            HasReadRegisters = hasReadRegisters;
            HasWriteRegisters = hasWriteRegisters;
            TimeToLive = timeToLive;
            FreshDuration = freshDuration;
            ReadPeriod = readPeriod;
        }

        public Type BandClass { get; }

        /// <summary>
        /// Neither delegate takes part in Equals or GetHashCode, so two metadata values with
        /// different helpers but identical fields compare equal.
        /// </summary>
        public Func<string,DataBackedBand> CreateBandHelper { get; }

        public Func<TelemetryFrame,Instant,IDataFrame<DataBackedBand>> RehydrateFrameHelper { get; }

        public byte DeviceAddress { get; }

        public BandReadMethod ReadMethod { get; }

        public string SourceIdentifier { get; }

        public ushort FileNumber { get; }

        public ushort BaseAddress { get; }

        public ushort LengthInBytes { get; }

        public byte BytesPerRegister { get; }

        public Endianness MsgEndianness { get; }

        /// <summary>
        /// HasReadRegisters and HasWriteRegisters are also left out of equality, so values that
        /// differ only in these flags are equal and hash alike.
        /// </summary>
        public bool HasReadRegisters { get; }

        public bool HasWriteRegisters { get; }

        public Duration TimeToLive { get; }

        public Duration FreshDuration { get; }

        public Duration ReadPeriod { get; }

        public static bool operator ==(BandMetadata left, BandMetadata right) => left.Equals(right);
        public static bool operator !=(BandMetadata left, BandMetadata right) => ! (left == right);

        /// <summary>
        /// A boxed value of another type, or null, fails the type test and returns false without
        /// unboxing.
        /// </summary>
        public override bool Equals(object obj) => obj is BandMetadata && Equals((BandMetadata)obj);

        public bool Equals(BandMetadata other)
        {
            // SourceIdentifier uses string equality, which compares by content, and the three
            // durations use Duration.Equals; any field added here must also be added to
            // GetHashCode so equal values keep equal hashes.
            return
                EqualityComparer<Type>.Default.Equals(BandClass, other.BandClass) &&
                DeviceAddress == other.DeviceAddress &&
                ReadMethod == other.ReadMethod &&
                SourceIdentifier == other.SourceIdentifier &&
                FileNumber == other.FileNumber &&
                BaseAddress == other.BaseAddress &&
                LengthInBytes == other.LengthInBytes &&
                BytesPerRegister == other.BytesPerRegister &&
                MsgEndianness == other.MsgEndianness &&
                TimeToLive.Equals(other.TimeToLive) &&
                FreshDuration.Equals(other.FreshDuration) &&
                ReadPeriod.Equals(other.ReadPeriod);
        }

        public override int GetHashCode()
        {
            // Folds each compared field in by multiply-then-add, in the same order as Equals;
            // overflow wraps in the default unchecked context, so the result may be any int.
            var hashCode = -2108790663;
            hashCode = (hashCode * -1521134295) + EqualityComparer<Type>.Default.GetHashCode(BandClass);
            hashCode = (hashCode * -1521134295) + DeviceAddress.GetHashCode();
            hashCode = (hashCode * -1521134295) + ReadMethod.GetHashCode();
            hashCode = (hashCode * -1521134295) + SourceIdentifier.GetHashCode();
            hashCode = (hashCode * -1521134295) + FileNumber.GetHashCode();
            hashCode = (hashCode * -1521134295) + BaseAddress.GetHashCode();
            hashCode = (hashCode * -1521134295) + LengthInBytes.GetHashCode();
            hashCode = (hashCode * -1521134295) + BytesPerRegister.GetHashCode();
            hashCode = (hashCode * -1521134295) + MsgEndianness.GetHashCode();
            hashCode = (hashCode * -1521134295) + EqualityComparer<Duration>.Default.GetHashCode(TimeToLive);
            hashCode = (hashCode * -1521134295) + EqualityComparer<Duration>.Default.GetHashCode(FreshDuration);
            hashCode = (hashCode * -1521134295) + EqualityComparer<Duration>.Default.GetHashCode(ReadPeriod);
            return hashCode;
        }
    }
}
