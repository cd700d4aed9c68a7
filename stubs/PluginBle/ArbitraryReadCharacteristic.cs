// Stands in for the arbitrary read characteristic of an inverter: a write of a request (target,
// 32 bits; MTU, 16 bits; starting chunk, 32 bits; all little-endian) selects the bytes held for
// that target, sent as [length, 32 bits][MTU, 16 bits][bytes] in chunks of MTU - 4 bytes, each
// read returning the next chunk behind its 32-bit index, then empty reads.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;

namespace Plugin.BLE.StandIn
{
    public class ArbitraryReadCharacteristic : StandInCharacteristic
    {
        private readonly IDictionary<int, byte[]> held;
        private byte[] stream = Array.Empty<byte>();
        private int chunkLength;
        private int nextIndex;

        public ArbitraryReadCharacteristic(Guid id, IDictionary<int, byte[]> held)
            : base(id)
        {
            this.held = held;
        }

        protected override void Write(byte[] data)
        {
            var target = BinaryPrimitives.ReadInt32LittleEndian(data);
            var mtu = BinaryPrimitives.ReadInt16LittleEndian(data.AsSpan(4));
            nextIndex = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(6));
            chunkLength = mtu - 4;

            var content = held.TryGetValue(target, out var bytes) ? bytes : Array.Empty<byte>();
            stream = new byte[6 + content.Length];
            BinaryPrimitives.WriteInt32LittleEndian(stream, content.Length);
            BinaryPrimitives.WriteInt16LittleEndian(stream.AsSpan(4), mtu);
            content.CopyTo(stream, 6);
        }

        protected override byte[] Read()
        {
            var offset = nextIndex * chunkLength;
            if (offset >= stream.Length)
            {
                return Array.Empty<byte>();
            }

            var length = Math.Min(chunkLength, stream.Length - offset);
            var packet = new byte[4 + length];
            BinaryPrimitives.WriteInt32LittleEndian(packet, nextIndex);
            stream.AsSpan(offset, length).CopyTo(packet.AsSpan(4));
            nextIndex++;
            return packet;
        }
    }
}
