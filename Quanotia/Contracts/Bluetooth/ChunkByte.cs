/*
 * Result types that ChunkedBleWriteCollector.Accept returns instead of a plain chunk. One marks
 * the chunk that completed a payload and carries the assembled bytes. The other marks a rejected
 * chunk and records both the expected index and the index it actually carried. Both build their
 * base chunk from the given chunk's Index and Data.
 */
using System;

namespace Quanotia.Contracts.Bluetooth
{
    public class FinalByteChunk : ByteChunk
    {
        public FinalByteChunk(ByteChunk byteChunk, byte[] completePayload) : base(byteChunk.Index, byteChunk.Data)
        {
            CompletePayload = completePayload ?? throw new ArgumentNullException(nameof(completePayload));
        }

        public byte[] CompletePayload { get; }
    }

    public class OutOfOrderByteChunk : ByteChunk
    {
        public OutOfOrderByteChunk(ByteChunk byteChunk, string message, int expectedIndex, int actualIndex) : base(byteChunk.Index, byteChunk.Data)
        {
            Message = message ?? throw new ArgumentNullException(nameof(message));
            ExpectedIndex = expectedIndex;
            ActualIndex = actualIndex;
        }

        public string Message { get; }
        public int ExpectedIndex { get; }
        public int ActualIndex { get; }
    }
}
