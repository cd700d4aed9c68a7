/*
 * Converts an InverterPhaseStatusDto to a 22-byte little-endian frame and decodes that frame into
 * a tuple. Layout: byte 0 is meter status (0xFF means connected), byte 1 is meter type, bytes 2–3
 * hold the age in seconds as UInt16, then come three phases, each as active, reactive and apparent
 * power in Int16. A single byte stands for no data: Encode emits it and Decode maps it to nulls
 * with an empty phase array. The clamp helpers bound values to the wire types before writing.
 */
using System;
using System.Buffers.Binary;
using System.Linq;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Contracts.Bluetooth
{
	public static class BlePhaseStatusEncoder
	{
		public static (NodaTime.Duration? age, bool? meterStatus, sbyte? meterType, (Watt, VoltAmpsReactive, VoltAmps)[] phases) Decode(ReadOnlyMemory<byte> bytes)
		{
			// bare minimum payload has 1 byte
			if (bytes.Length == 1)
			{
				return (default, default, default, Array.Empty<(Watt, VoltAmpsReactive, VoltAmps)>());
			}

			var index = 0;
			var span = bytes.Span;

			var isConnected = span[index++] == 0xFF;
			// The type byte is reinterpreted as signed, so 0xFF reads back as -1.
			var meterType = (sbyte)span[index++];

			// Ages above 65535 s were clamped on encode, so 65535 means at least that long.
			var age = NodaTime.Duration.FromSeconds(BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(index)));
			index += sizeof(ushort);

			var phaseOneActivePower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));
			index += sizeof(short);
			var phaseOneActiveReactivePower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));
			index += sizeof(short);
			var phaseOneActiveApparentPower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));
			index += sizeof(short);
			var phaseTwoActivePower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));
			index += sizeof(short);
			var phaseTwoActiveReactivePower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));
			index += sizeof(short);
			var phaseTwoActiveApparentPower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));
			index += sizeof(short);
			var phaseThreeActivePower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));
			index += sizeof(short);
			var phaseThreeActiveReactivePower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));
			index += sizeof(short);
			var phaseThreeActiveApparentPower = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(index));

			var phases = new[] {
				((Watt)phaseOneActivePower, (VoltAmpsReactive)phaseOneActiveReactivePower, (VoltAmps)phaseOneActiveApparentPower),
				((Watt)phaseTwoActivePower, (VoltAmpsReactive)phaseTwoActiveReactivePower, (VoltAmps)phaseTwoActiveApparentPower),
				((Watt)phaseThreeActivePower, (VoltAmpsReactive)phaseThreeActiveReactivePower, (VoltAmps)phaseThreeActiveApparentPower),
			};

			return (age, isConnected, meterType, phases);
		}

		/// <summary>
		/// Rounds to a whole number with Math.Round's default banker's rounding, then clamps to
		/// Int16: 2.5 gives 2, 3.5 gives 4, 40000 gives 32767 and -40000 gives -32768.
		/// </summary>
		public static short ShortClamp(decimal value)
		{
			return (short)Math.Max(Math.Min(Math.Round(value, 0), short.MaxValue), short.MinValue);
		}

		/// <summary>
		/// Same rounding, clamped to 0..65535: an age of -3 s gives 0 and 70000 s gives 65535.
		/// </summary>
		public static ushort UnsignedShortClamp(double value)
		{
			return (ushort)Math.Max(Math.Min(Math.Round(value, 0), ushort.MaxValue), 0);
		}

		public static ReadOnlyMemory<byte> Encode(InverterPhaseStatusDto phaseStatus)
		{
			// bare minimum payload has 1 byte
			if (phaseStatus == null || phaseStatus.Age == null)
			{
				// new byte[1] is a single zero byte, which Decode recognises by its length alone.
				return new byte[1];
			}

			var payload = new byte[22];
			var span = payload.AsSpan();
			var index = 0;

			span[index++] = phaseStatus.MeterStatus.Value ? (byte)0xFF : (byte)0x00;
			span[index++] = (byte)phaseStatus.MeterType.Value;

			BinaryPrimitives.WriteUInt16LittleEndian(span.Slice(index), UnsignedShortClamp(phaseStatus.Age.Value.TotalSeconds));
			index += sizeof(ushort);

			var programmableCtInUse = phaseStatus.Phases[0];
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(programmableCtInUse.Item1.AsDecimal(Watt.Unit)));
			index += sizeof(short);
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(programmableCtInUse.Item2.AsDecimal(VoltAmpsReactive.Unit)));
			index += sizeof(short);
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(programmableCtInUse.Item3.AsDecimal(VoltAmps.Unit)));
			index += sizeof(short);

			var ctOne = phaseStatus.Phases[1];
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(ctOne.Item1.AsDecimal(Watt.Unit)));
			index += sizeof(short);
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(ctOne.Item2.AsDecimal(VoltAmpsReactive.Unit)));
			index += sizeof(short);
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(ctOne.Item3.AsDecimal(VoltAmps.Unit)));
			index += sizeof(short);

			var ctTwo = phaseStatus.Phases[2];
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(ctTwo.Item1.AsDecimal(Watt.Unit)));
			index += sizeof(short);
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(ctTwo.Item2.AsDecimal(VoltAmpsReactive.Unit)));
			index += sizeof(short);
			BinaryPrimitives.WriteInt16LittleEndian(span.Slice(index), ShortClamp(ctTwo.Item3.AsDecimal(VoltAmps.Unit)));

			return payload;
		}
	}
}
