/*
 * Keeps the most recent bytes of a stream in a fixed-size ring while counting every byte ever
 * added. A reader marks a position with StartRead and later fetches everything added since.
 * Positions are absolute byte counts, and the ring slot for a position is that count modulo
 * capacity. A read fails once more than capacity bytes have arrived since its start, because the
 * oldest of them have been overwritten.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Quanotia.Utils
{
    public class IndexedCircularBuffer
    {
        /// <summary>
        /// Counts all bytes ever added, not bytes consumed. It doubles as the write position and is
        /// never reduced.
        /// </summary>
        public uint BytesRead { get; private set; } = 0;

        private readonly uint capacity;
        private readonly byte[] backingData;

        private const uint CAPACITY_MIN = 2;

        public IndexedCircularBuffer(uint capacity)
        {
            // instead that the user hit a weird error, prevent users from creating a buffer that is too small
            if (capacity < CAPACITY_MIN)
            {
                throw new ArgumentOutOfRangeException( $"{nameof(capacity)} should be >= {CAPACITY_MIN}");
            }

            backingData = new byte[capacity];
            this.capacity = capacity;
        }
        uint WriteHead => BytesRead % capacity;

        public uint StartRead() => BytesRead;

        public uint BytesSince(uint readStart) => BytesRead - readStart;

        /// <summary>
        /// Data longer than the capacity wraps around repeatedly, leaving only its last capacity
        /// bytes in the ring.
        /// </summary>
        public void AddData(ReadOnlySpan<byte> bytes)
        {
            CopyIn(backingData, (int)WriteHead, bytes);
            this.BytesRead += (uint)bytes.Length;
        }

        public byte[] ReadData(uint readStart)
        {
            // Example with capacity 4: after 6 bytes are added, ReadData(2) has 4 available and
            // starts at slot 2. It returns slots 2, 3, 0, 1, which hold bytes 2 to 5 in order.
            // ReadData(1) would need 5 bytes and throws. A start beyond BytesRead wraps the
            // unsigned difference to a large value and also throws.
            var bytesAvailable = this.BytesRead - readStart;
            if (bytesAvailable == 0)
            {
                return Array.Empty<byte>();
            }

            var isOverflown = bytesAvailable > this.capacity;
            if (isOverflown)
            {
                throw new Exception("Requested data has been overriden");
            }

            uint count = Math.Min(bytesAvailable, capacity);
            var head = readStart % this.capacity;

            var data = new byte[count];
            Copy(data, 0, this.backingData, (int)head, (int)count);

            return data;
        }

        /// <summary>
        /// Copies in chunks that stop at whichever array end comes first and wraps both offsets, so
        /// a region that wraps in the ring comes out contiguous.
        /// </summary>
        static void Copy(byte[] target, int targetLocation, byte[] source, int sourceLocation, int count)
        {
            while (count > 0)
            {
                var targetWrapped = targetLocation % target.Length;
                var targetRestToTheEnd = Math.Min(count, target.Length - targetWrapped);
                var sourceWrapped = sourceLocation % source.Length;
                var sourceRestToTheEnd = Math.Min(count, source.Length - sourceWrapped);
                var moveCount = Math.Min(targetRestToTheEnd, sourceRestToTheEnd);
                Buffer.BlockCopy(src: source, srcOffset: sourceWrapped, dst: target, dstOffset: targetWrapped, count: moveCount);
                count -= moveCount;
                targetLocation += moveCount;
                sourceLocation += moveCount;
            }
        }

        static void CopyIn(byte[] target, int targetLocation, ReadOnlySpan<byte> source)
        {
            var remaining = source.Length;
            var sourceLocation = 0;
            while (remaining > 0)
            {
                var targetWrapped = targetLocation % target.Length;
                var targetRestToTheEnd = Math.Min(remaining, target.Length - targetWrapped);
                var sourceWrapped = sourceLocation % source.Length;
                var sourceRestToTheEnd = Math.Min(remaining, source.Length - sourceWrapped);
                var moveCount = Math.Min(targetRestToTheEnd, sourceRestToTheEnd);
                ReadOnlySpan<byte> sourceSpan = source.Slice(sourceWrapped, moveCount);

                sourceSpan.CopyTo(target.AsSpan().Slice(targetWrapped));
                remaining -= moveCount;
                targetLocation += moveCount;
                sourceLocation += moveCount;
            }
        }
    }
}
