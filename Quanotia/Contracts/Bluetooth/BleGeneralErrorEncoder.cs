/*
 * Serializes error codes as consecutive little-endian UInt16 values and reads them back lazily.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.Bluetooth
{
	public class BleGeneralErrorEncoder
	{
		const int DefaultMtuSize = 185;
		const int ErrorCodePayloadSize = sizeof(ushort);

		public BleGeneralErrorEncoder()
		{ }

		public byte[] Encode(ErrorCode[] errors)
		{
			// Output is capped at DefaultMtuSize - 1 = 184 bytes, i.e. 92 codes: 100 errors give
			// 200 bytes, capped to 184, so codes past index 91 are dropped.
			var length = Math.Min(errors.Count() * ErrorCodePayloadSize, DefaultMtuSize - 1);
			var payload = new byte[length];
			var span = payload.AsSpan();
			for (var i = 0; i < length / ErrorCodePayloadSize; ++i)
			{
				BinaryPrimitives.WriteUInt16LittleEndian(span.Slice(i * ErrorCodePayloadSize, ErrorCodePayloadSize), (ushort)errors[i]);
			}

			return payload;
		}

		public IEnumerable<ErrorCode> Decode(ReadOnlyMemory<byte> payload)
		{
			// An odd trailing byte is ignored.
			for (var i = 0; i < payload.Length / ErrorCodePayloadSize; ++i)
			{
				yield return (ErrorCode)BinaryPrimitives.ReadUInt16LittleEndian(payload.Span.Slice(i * ErrorCodePayloadSize, ErrorCodePayloadSize));
			}
		}
	}
}
