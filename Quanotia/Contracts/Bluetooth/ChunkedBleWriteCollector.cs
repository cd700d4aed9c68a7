/*
 * Splits a payload into indexed chunks for a BLE write and reassembles those chunks on the
 * receiving side. The sender puts a ChunkedBleWriteHeader, built from the content length and MTU,
 * in front of the payload. It then cuts the result into slices of MTU minus 4 bytes, numbered from
 * 0. The receiver passes each chunk to Accept: chunk 0 resets state and parses the header, and
 * each later chunk must carry the next expected index. The chunk that brings the buffer to the
 * header's content length yields a FinalByteChunk, after which GetResultOrThrow returns the
 * assembled bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Contracts.Bluetooth
{
    public class ChunkedBleWriteCollector
    {
        /// <summary>
        /// Content bytes collected so far, with the header removed; created or cleared on chunk 0
        /// and set to null once a payload completes.
        /// </summary>
        private List<byte> buffer;

        private ChunkedBleWriteHeader header;
        /// <summary>
        /// Index the next non-zero chunk must carry; reset to 0 on chunk 0 and after completion.
        /// </summary>
        private int expectedIndex;
        /// <summary>
        /// Last completed payload; a new sequence starting at chunk 0 does not clear it, so
        /// GetResultOrThrow keeps returning it until the next completion.
        /// </summary>
        private byte[] completePayload;

        /// <summary>
        /// Truncating division: a 100-byte payload with realMtu 16 gives 6.
        /// </summary>
        public static int GetExpectedChunks(int payloadLength, int realMtu) => payloadLength / realMtu;

        /// <summary>
        /// The header is written at offset 0 with the payload right after it, so chunk 0 begins
        /// with the header bytes that Accept parses back.
        /// </summary>
        public static IEnumerable<ByteChunk> GetChunkSequence(ReadOnlyMemory<byte> payload, short maxTransmissionUnit)
        {
            var payloadWithHeader = new byte[ChunkedBleWriteHeader.HeaderLength + payload.Length];
            var header = new ChunkedBleWriteHeader(payload.Length, maxTransmissionUnit);
            header.CopyTo(payloadWithHeader.AsSpan());
            payload.CopyTo(payloadWithHeader.AsMemory(ChunkedBleWriteHeader.HeaderLength));

            return GetChunkSequenceInternal(payloadWithHeader, maxTransmissionUnit);
        }

        public byte[] GetResultOrThrow()
        {
            if (completePayload is null)
            {
                throw new FailedReliableReadException("Ble reliable read failed: Incomplete payload");
            }

            return completePayload;
        }

        public ByteChunk Accept(byte[] incomingByte) => Accept(ByteChunk.FromByteArray(incomingByte));
        public ByteChunk Accept(ByteChunk incomingByteChunk)
        {
            var packet = incomingByteChunk.Data;

            // Index -1 is the empty end marker that GetChunkSequenceInternal emits when the data
            // length is an exact multiple of the slice size; it must not be passed here.
            if (incomingByteChunk.Index == -1)
            {
                throw new InvalidOperationException("Unnecessary read");
            }

            // A mismatch is reported rather than thrown, and buffer, header and expectedIndex stay
            // unchanged. Since expectedIndex starts at 0, any non-zero chunk that arrives before
            // chunk 0 ends up here.
            if (incomingByteChunk.Index != 0 && incomingByteChunk.Index != expectedIndex)
            {
                return new OutOfOrderByteChunk(incomingByteChunk, $"Out of order chunk expected {expectedIndex} but got {incomingByteChunk.Index}", expectedIndex, incomingByteChunk.Index);
            }
            // Chunk 0 always restarts assembly and drops any partial payload.
            if (incomingByteChunk.Index == 0)
            {
                expectedIndex = 0;
                header = ChunkedBleWriteHeader.From(packet);
                if (buffer is null)
                {
                    buffer = new List<byte>();
                }
                else
                {
                    buffer.Clear();
                }
                buffer.AddRange(packet.Skip(ChunkedBleWriteHeader.HeaderLength));
            }
            else
            {
                buffer.AddRange(packet);
            }
            expectedIndex++;

            // This runs after every chunk, so the header's content length caps the total; extra
            // data throws rather than being cut off.
            if (buffer.Count > header.ContentLength)
            {
                throw new InvalidOperationException($"More data than expected. Expected: {header.ContentLength} but got {buffer.Count} bytes.");
            }
            // A header with content length 0 completes on chunk 0 itself and gives an empty array.
            if (buffer.Count == header.ContentLength)
            {
                // Complete
                completePayload = buffer.ToArray();
                // After this reset the next sequence must begin at chunk 0; any other index is
                // reported as out of order.
                expectedIndex = 0;
                buffer = null;

                return new FinalByteChunk(incomingByteChunk, completePayload);
            }

            return incomingByteChunk;
        }

        private static IEnumerable<ByteChunk> GetChunkSequenceInternal(ReadOnlyMemory<byte> payload, int maxTransmissionUnit)
        {
            var realMtu = GetRealMtu(maxTransmissionUnit);
            // With MTU 20 (realMtu 16), 40 bytes give chunks 0 to 2 of 16, 16 and 8 bytes, and the
            // loop stops at 48 > 40. With 32 bytes there are two full chunks, then i = 2 passes
            // the <= test with a zero-length slice.
            for (int i = 0; (i * realMtu) <= payload.Length; i++)
            {
                var startIndex = Math.Min((i * realMtu), payload.Length);
                var sliceLength = GetChunkLengthForIndex(i, realMtu, payload.Length);
                // A zero length occurs only when the data length is an exact multiple of realMtu;
                // the empty -1 chunk then ends the sequence.
                if (sliceLength == 0)
                {
                    yield return new ByteChunk(-1, Array.Empty<byte>());
                    break;
                }
                var buffer = payload.Slice(startIndex, sliceLength).ToArray();
                yield return new ByteChunk(i, buffer);
            }
        }

        /// <summary>
        /// Each chunk carries maxTransmissionUnit - 4 data bytes, so MTU 20 gives 16.
        /// </summary>
        private static int GetRealMtu(int maxTransmissionUnit) => maxTransmissionUnit - 4;

        private static int GetChunkLengthForIndex(int index, int realMtu, int payloadLength) => Math.Min(realMtu, payloadLength - (index * realMtu));
    }
}
