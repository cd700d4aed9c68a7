/*
 * Converts meter test status to and from a fixed 11-byte header followed by the UTF-8 request id.
 * The header holds seconds remaining (bytes 0–1, uint16 little-endian), state (byte 2), error code
 * (byte 3), start time as Unix seconds (bytes 4–7, uint32 little-endian) and up to three per-phase
 * results (bytes 8–10). Encode and Decode must use the same offsets, and Decode needs at least 11
 * bytes.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;
using NodaTime;

namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    public class MeterTestStatusEncoder : IDecoder<MeterTestStatusDto>
    {
        /// <summary>
        /// Size of the fixed header, which is also the offset where the request id starts.
        /// </summary>
        private const int StatusDataOtherThanRequestId = 11;

        public MeterTestStatusDto Decode(byte[] bytes)
        {
            var startedUtc = BinaryPrimitives.ReadUInt32LittleEndian(bytes.AsSpan(4, 4));
            var requestId = Encoding.UTF8.GetString(bytes, StatusDataOtherThanRequestId, bytes.Length - StatusDataOtherThanRequestId);
            // Reads only bytes 0–1. Encode truncates fractions, so 90.7 s is sent and read back as
            // 90 s.
            var estimatedTimeRemaining = Duration.FromSeconds(BinaryPrimitives.ReadUInt16LittleEndian(bytes));
            var state = bytes[2];
            // 255 means no error, so an error code whose value is 255 decodes as null.
            var errorCode = bytes[3] != 255 ? (MeterTestErrorCode?)bytes[3] : default;
            // 0 means not started, and it maps back to a null StartedUtc.
            Instant? started = startedUtc != 0 ? Instant.FromUnixTimeSeconds(startedUtc) : (Instant?)null;
            return new MeterTestStatusDto(requestId, estimatedTimeRemaining, (MeterTestStateEnum)state, errorCode, started, From(bytes.AsSpan(8, 3)));
        }

        public byte[] Encode(MeterTestStatusDto payload)
        {
            var requestBytes = Encoding.UTF8.GetBytes(payload.RequestId);
            var bytes = new byte[StatusDataOtherThanRequestId + requestBytes.Length];
            BinaryPrimitives.WriteUInt16LittleEndian(bytes, (ushort) payload.EstimatedTimeRemaining.TotalSeconds);
            bytes[2] = (byte)payload.State;
            bytes[3] = payload.ErrorCode.HasValue ? (byte)payload.ErrorCode.Value : (byte)255;
            // A null StartedUtc is written as 0. The cast to uint keeps only timestamps that fit
            // in 32 bits.
            var startedUtcTimestamp = payload.StartedUtc == default ? 0 : payload.StartedUtc!.Value.ToUnixTimeSeconds();
            BinaryPrimitives.WriteUInt32LittleEndian(bytes.AsSpan(4), (uint)startedUtcTimestamp);
            // A null Results list writes nothing, leaving bytes 8–10 zero.
            Write(bytes.AsSpan(8, 3), payload.Results ?? new List<SinglePhaseResultStatus>());
            
            requestBytes.CopyTo(bytes, StatusDataOtherThanRequestId);
            return bytes;
        }

        /// <summary>
        /// Each non-zero byte becomes one result, with the low nibble passed first and the high
        /// nibble second. A zero byte is skipped, so a result whose two values are both 0 is lost,
        /// and later entries move up.
        /// </summary>
        private IReadOnlyList<SinglePhaseResultStatus> From(Span<byte> span)
        {
            var list = new List<SinglePhaseResultStatus>();
            if (span[0] != 0)
            {
                list.Add(new SinglePhaseResultStatus((TestPhaseResultEnum)(byte)(span[0]&0x0F), (TestPhaseResultEnum)(byte)(span[0]>>4)));
            }
            if (span[1] != 0)
            {
                list.Add(new SinglePhaseResultStatus((TestPhaseResultEnum)(byte)(span[1]&0x0F), (TestPhaseResultEnum)(byte)(span[1]>>4)));
            }
            if (span[2] != 0)
            {
                list.Add(new SinglePhaseResultStatus((TestPhaseResultEnum)(byte)(span[2]&0x0F), (TestPhaseResultEnum)(byte)(span[2]>>4)));
            }

            return list;
        }
        /// <summary>
        /// Writes Clamp into the high nibble and Orientation into the low nibble. For example,
        /// Clamp 2 and Orientation 1 give 0x21. Entries after the third are ignored.
        /// </summary>
        private void Write(Span<byte> span, IReadOnlyList<SinglePhaseResultStatus> results)
        {
            if (results.Count >= 1)
            {
                span[0] =(byte) ((byte)results[0].Clamp<<4 | ((byte)results[0].Orientation) & 0x0F);
            }
            if (results.Count >= 2)
            {
                span[1] =(byte) ((byte)results[1].Clamp<<4 | ((byte)results[1].Orientation&0x0F));
            }
            if (results.Count >= 3)
            {
                span[2] =(byte) ((byte)results[2].Clamp<<4 | ((byte)results[2].Orientation&0x0F));
            }
        }

    }
}
