/*
 * Byte formats for meter check flag messages. A request is one flag byte followed by the UTF-8 id.
 * A response is a fixed 10-byte layout of a MeterCheckFlagInformationDto, with each null field
 * written as a sentinel. Encode pairs with Decode, and EncodeResponse with DecodeResponse.
 */
using System;
using System.Buffers.Binary;
using System.Linq;
using System.Text;
using NodaTime;

namespace Quanotia.Contracts.Bluetooth
{
    public static class MeterCheckFlagRequestEncoder
    {
        public static ReadOnlyMemory<byte> Encode(string id, bool value)
        {
            byte[] idBytes = Encoding.UTF8.GetBytes(id);
            var payload = new byte[idBytes.Length + 1];
            // Decode treats only 0xFF as true, so any other first byte reads as false; a one-byte
            // payload carries an empty id.
            payload[0] = value ? (byte)0xff : (byte)0x00;
            idBytes.CopyTo(payload.AsSpan().Slice(1));

            return payload;
        }

        public static (string ID, bool Write) Decode(ReadOnlyMemory<byte> payload)
        {
            // An empty payload throws here when Span[0] is read.
            var value = payload.Span[0] == 0xff;
            var id = Encoding.UTF8.GetString(payload.Slice(1).ToArray());
            return (id, value);
        }

        public static byte[] EncodeResponse(MeterCheckFlagInformationDto dto)
        {
            // Bytes 0-2 are line statuses and byte 3 the check flag; bytes 4-7 hold seconds as
            // int32 and bytes 8-9 the event code as int16, both little-endian.
            var payload = new byte[4 + 4 + 2];
            Span<byte> buffer = payload.AsSpan();

            // Write meter CT statuses
            buffer[0] = (byte)(dto.MeterCheckValueL1.HasValue ? (int)(sbyte)(ushort)dto.MeterCheckValueL1.Value : -1);
            buffer[1] = (byte)(dto.MeterCheckValueL2.HasValue ? (int)(sbyte)(ushort)dto.MeterCheckValueL2.Value : -1);
            buffer[2] = (byte)(dto.MeterCheckValueL3.HasValue ? (int)(sbyte)(ushort)dto.MeterCheckValueL3.Value : -1);

            // Write meter connect check flag
            // Default value = -128
            // Max = 127
            buffer[3] = (byte)(dto.MeterConnectCheckFlag == null ? -128 : (dto.MeterConnectCheckFlag.Value ? 127 : 0));

            // Write time since last write peformed
            // Default value = Int32.MinValue
            // Max = Int32.MaxValue
            if (dto.TimeSinceLastWritePeformed.HasValue)
            {
                // TotalSeconds is fractional and the cast truncates toward zero, so 90.7 seconds
                // is sent as 90.
                BinaryPrimitives.WriteInt32LittleEndian(
                    buffer.Slice(4),
                    (int)dto.TimeSinceLastWritePeformed.Value.TotalSeconds);
            }
            else
            {
                BinaryPrimitives.WriteInt32LittleEndian(
                    buffer.Slice(4),
                    Int32.MinValue);
            }

            // Write event code
            // Default value = -1
            // Max = Int16.MaxValue
            BinaryPrimitives.WriteInt16LittleEndian(
                buffer.Slice(8, 2),
                dto.EventCode != null ? (short)(int)dto.EventCode : (short)-1);

            return payload.ToArray();
        }

        public static MeterCheckFlagInformationDto DecodeResponse(ReadOnlyMemory<byte> payload)
        {
            var buffer = payload.Span;

            // A byte of -1 means no status; any other byte is sign-extended through sbyte before
            // becoming the enum.
            var meterCheckValueL1 = (sbyte)buffer[0] == -1 ? (Telemetry.MeterConnectStatus?)null : (Telemetry.MeterConnectStatus)(ushort)(sbyte)buffer[0];
            var meterCheckValueL2 = (sbyte)buffer[1] == -1 ? (Telemetry.MeterConnectStatus?)null : (Telemetry.MeterConnectStatus)(ushort)(sbyte)buffer[1];
            var meterCheckValueL3 = (sbyte)buffer[2] == -1 ? (Telemetry.MeterConnectStatus?)null : (Telemetry.MeterConnectStatus)(ushort)(sbyte)buffer[2];

            var meterConnectCheckFlagByte = (sbyte)buffer[3];

            // Needs at least 10 bytes; a shorter payload throws on these reads.
            int time = BinaryPrimitives.ReadInt32LittleEndian(buffer.Slice(4));
            var timeSinceLastWritePeformed = time == Int32.MinValue ? (Duration?)null : Duration.FromSeconds(time);

            var eventCodeInt = BinaryPrimitives.ReadInt16LittleEndian(buffer.Slice(8, 2));

            // Mirrors byte 3 of EncodeResponse: -128 is null, 127 is true, and every other value,
            // 0 included, is false.
            bool? meterConnectCheckFlag = meterConnectCheckFlagByte == -128 ? (bool?)null : meterConnectCheckFlagByte == 127;
            // -1 marks a missing event code; any other int16 is cast directly to EventCode.
            var eventCode = eventCodeInt != -1 ? (Telemetry.EventCode?)eventCodeInt : null;

            return new MeterCheckFlagInformationDto(
                meterCheckValueL1,
                meterCheckValueL2,
                meterCheckValueL3,
                meterConnectCheckFlag,
                timeSinceLastWritePeformed,
                eventCode);
        }
    }
}
