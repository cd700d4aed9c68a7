/*
 * Fixed-size header for a chunked Bluetooth LE write, holding the total content length and an MTU.
 * From decodes it from bytes and CopyTo encodes it in the same little-endian layout, with the
 * length at offset 0 and the MTU at offset 4, so each reverses the other. Equality and hashing use
 * both fields.
 */
using System;
using System.Buffers.Binary;

namespace Quanotia.Contracts.Bluetooth
{
    public struct ChunkedBleWriteHeader : IEquatable<ChunkedBleWriteHeader>
    {
        /// <summary>
        /// Six bytes in all, so spans given to From or CopyTo need at least this many bytes, or
        /// BinaryPrimitives throws.
        /// </summary>
        public const int HeaderLength =
            sizeof(int) + // ContentLength
            sizeof(short); // MTU

        public ChunkedBleWriteHeader(int contentLength, short mtu)
        {
            ContentLength = contentLength;
            Mtu = mtu;
        }

        public int ContentLength { get; }

        public short Mtu { get; }

        public static bool operator ==(ChunkedBleWriteHeader left, ChunkedBleWriteHeader right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ChunkedBleWriteHeader left, ChunkedBleWriteHeader right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Reads only the first HeaderLength bytes and ignores anything after them, such as chunk
        /// content.
        /// </summary>
        public static ChunkedBleWriteHeader From(ReadOnlySpan<byte> payload)
        {
            return new ChunkedBleWriteHeader(
                BinaryPrimitives.ReadInt32LittleEndian(payload),
                BinaryPrimitives.ReadInt16LittleEndian(payload.Slice(sizeof(int))));
        }

        public void CopyTo(Span<byte> payload)
        {
            BinaryPrimitives.WriteInt32LittleEndian(payload, ContentLength);
            BinaryPrimitives.WriteInt16LittleEndian(payload.Slice(sizeof(int)), Mtu);
        }

        public override bool Equals(object obj)
        {
            return obj is ChunkedBleWriteHeader header &&
                   Equals(header);
        }

        public bool Equals(ChunkedBleWriteHeader other)
        {
            return ContentLength == other.ContentLength &&
                   Mtu == other.Mtu;
        }

        public override int GetHashCode()
        {
            // Multiply-and-add over both fields, so headers that are equal under Equals give the
            // same hash.
            var hashCode = 796094889;
            hashCode = hashCode * -1521134295 + ContentLength.GetHashCode();
            hashCode = hashCode * -1521134295 + Mtu.GetHashCode();
            return hashCode;
        }
    }
}
