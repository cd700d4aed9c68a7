/*
 * Packs and unpacks a fixed 10-byte little-endian read request made of a target, an MTU and a
 * starting index. ToByteArray and FromByteArray share one layout, so a request round-trips
 * unchanged, and equality compares all three fields.
 */
using System;
using System.Buffers.Binary;

namespace Quanotia.Contracts.Bluetooth
{
    public struct ArbitraryReadRequest : IEquatable<ArbitraryReadRequest>
    {
        /// <summary>
        /// Sum of the field widths: 4 bytes of target, 2 of MTU and 4 of starting index.
        /// </summary>
        public const int ByteLength = 10;

        public ArbitraryReadRequest(ArbitraryReadTargetEnum target, short mtu, int startingIndex)
        {
            Target = target;
            Mtu = mtu;
            StartingIndex = startingIndex;
        }

        public ArbitraryReadTargetEnum Target { get; set; }
        public short Mtu { get; set; }
        public int StartingIndex { get; set; }

        public static bool operator ==(ArbitraryReadRequest left, ArbitraryReadRequest right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ArbitraryReadRequest left, ArbitraryReadRequest right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Reads the target from bytes 0-3, the MTU from 4-5 and the index from 6-9. A span shorter
        /// than 10 bytes throws, bytes past 10 are ignored, and any int32 is cast to the enum as it
        /// is.
        /// </summary>
        public static ArbitraryReadRequest FromByteArray(ReadOnlySpan<byte> payload)
        {
            var target = (ArbitraryReadTargetEnum)BinaryPrimitives.ReadInt32LittleEndian(payload);
            var mtu = BinaryPrimitives.ReadInt16LittleEndian(payload.Slice(4));
            var startingIndex = BinaryPrimitives.ReadInt32LittleEndian(payload.Slice(6));

            return new ArbitraryReadRequest(target, mtu, startingIndex);
        }

        public byte[] ToByteArray()
        {
            var payload = new byte[ByteLength];

            BinaryPrimitives.WriteInt32LittleEndian(payload.AsSpan(), (Int32)Target);
            BinaryPrimitives.WriteInt16LittleEndian(payload.AsSpan(4), Mtu);
            BinaryPrimitives.WriteInt32LittleEndian(payload.AsSpan(6), StartingIndex);

            return payload;
        }

        public override bool Equals(object obj)
        {
            return obj is ArbitraryReadRequest request && Equals(request);
        }

        public bool Equals(ArbitraryReadRequest other)
        {
            return Target == other.Target &&
                   Mtu == other.Mtu &&
                   StartingIndex == other.StartingIndex;
        }

        public override int GetHashCode()
        {
            // Folds in the same three fields that Equals compares, so equal requests give equal
            // hash codes.
            var hashCode = 1061345490;
            hashCode = hashCode * -1521134295 + Target.GetHashCode();
            hashCode = hashCode * -1521134295 + Mtu.GetHashCode();
            hashCode = hashCode * -1521134295 + StartingIndex.GetHashCode();
            return hashCode;
        }
    }
}
