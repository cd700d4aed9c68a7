/*
 * Packs a BleCommsStatusDto into a fixed 10-byte little-endian frame and parses it back: byte 0 is
 * the version, bytes 1–4 hold the status as UInt32, bytes 5–8 hold BandAAge in whole seconds, and
 * byte 9 is the readiness flag.
 */
using System;
using System.Buffers.Binary;

namespace Quanotia.Contracts.Bluetooth
{
	public class BleCommsStatusEncoder
	{
		// size in bytes
		const int ExpectedPayloadLength = 10;

		public byte[] Encode(BleCommsStatusDto dto)
		{
			if (dto == null)
			{
				throw new ArgumentNullException(nameof(dto));
			}

			var bytes = new byte[ExpectedPayloadLength];
			var span = bytes.AsSpan();
			span[versionIndex] = 0;
			BinaryPrimitives.TryWriteUInt32LittleEndian(span.Slice(1, 4), (uint)dto.Status);
			// uint.MaxValue stands for a null BandAAge; the cast truncates TotalSeconds, so 90.7 s
			// is sent as 90.
			BinaryPrimitives.TryWriteUInt32LittleEndian(span.Slice(5, 4), dto.BandAAge.HasValue ? (uint)dto.BandAAge.Value.TotalSeconds : uint.MaxValue);
			span[isReadyForSettingsIndex] = dto.IsReadyForSettings ? (byte)0xFF : (byte)0x00;

			return bytes;
		}

		public BleCommsStatusDto Decode(ReadOnlySpan<byte> payload)
		{
			// Only the exact length is accepted; the version byte is not checked.
			if (payload.Length != ExpectedPayloadLength)
			{
				throw new BleMessageParsingException($"Invalid ble message: {BitConverter.ToString(payload.ToArray())}, length: {payload.Length}, expected length: {ExpectedPayloadLength}");
			}

			var encodedStatus = (InverterCommunicationStatusEnum)BinaryPrimitives.ReadUInt32LittleEndian(payload.Slice(1, 4));
			var encodedBandAAge = BinaryPrimitives.ReadUInt32LittleEndian(payload.Slice(5, 4));
			var status = encodedStatus;
			var bandAAge = encodedBandAAge != uint.MaxValue ? NodaTime.Duration.FromSeconds(encodedBandAAge) : (NodaTime.Duration?)null;
			// Only 0xFF reads as ready; any other byte, not just 0x00, reads as not ready.
			var isReadyForSettings = payload[isReadyForSettingsIndex] == 0xFF;

			return new BleCommsStatusDto(status, bandAAge, isReadyForSettings);
		}

		// byte index
		private readonly int versionIndex = 0;
		// byte index
		private readonly int isReadyForSettingsIndex = 9;
	}
}
