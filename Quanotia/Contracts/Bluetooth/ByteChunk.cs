using System;
using System.Buffers.Binary;
using System.Collections.Generic;

namespace Quanotia.Contracts.Bluetooth
{
	/// <summary>
	/// Suitable for send and read characteristics containing chunked data over BLE.
	/// </summary>
	public class ByteChunk : IEquatable<ByteChunk>
	{
		/// <summary>
		/// Length, in bytes, of the chunk descriptor in a raw packet.
		/// </summary>
		public const int HeaderLength = sizeof(int);

		/// <summary>
		/// Create instance by parsing a raw packet.
		/// </summary>
		/// <param name="packet">The raw packet</param>
		public ByteChunk(byte[] packet)
		{
			this.Packet = packet;
			// Packets shorter than HeaderLength throw here; the bytes 01 00 00 00 read as index 1.
			this.Index = BinaryPrimitives.ReadInt32LittleEndian(packet);
			// Data is a copy, not a view of Packet; a header-only packet gives empty Data.
			this.Data = packet.AsSpan(HeaderLength).ToArray();
		}

		/// <summary>
		/// Create instance by send a chunk index and bytes
		/// </summary>
		/// <param name="index">The chunk index</param>
		/// <param name="data">The bytes for the chunk</param>
		public ByteChunk(int index, byte[] data)
		{
			this.Index = index;
			// Data keeps the caller's array, while Packet gets its own copy of the bytes.
			this.Data = data;
			// The packet is the four-byte header plus the data, so index 2 with three data bytes
			// gives a seven-byte packet starting 02 00 00 00.
			this.Packet = new byte[HeaderLength + data.Length];

			BinaryPrimitives.WriteInt32LittleEndian(this.Packet, index);
			data.CopyTo(this.Packet, HeaderLength);
		}

		/// <summary>
		/// The index of this chunk of data.
		/// </summary>
		public int Index { get; }

		/// <summary>
		/// The data associated with this chunk.
		/// </summary>
		public byte[] Data { get; }

		/// <summary>
		/// The complete packet that has been, or will be, sent over the link.
		/// </summary>
		public byte[] Packet { get; set; }

		#region Operators
		public static bool operator==(ByteChunk left, ByteChunk right)
			=> ReferenceEquals(left, right) || (!(left is null) && left.Equals(right));

		public static bool operator!=(ByteChunk left, ByteChunk right)
			=> !(left == right);

		public override bool Equals(object obj) => obj is ByteChunk other && this.Equals(other);

		public bool Equals(ByteChunk other)
			=> !(other is null) && this.Index == other.Index && this.Data.AsSpan().SequenceEqual(other.Data);

		public override int GetHashCode()
		{
			var hashCode = -1072477496;
			hashCode = hashCode * -1521134295 + this.Index.GetHashCode();
			foreach (var b in this.Data)
				hashCode = hashCode * -1521134295 + b;
			return hashCode;
		}
		#endregion

		public static ByteChunk FromByteArray(byte[] incomingBytes)
			=> new ByteChunk(incomingBytes);
	}
}
