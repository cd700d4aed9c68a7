// Stands in for the band and frame provider characteristics of an inverter: a write of the MTU
// (16 bits, little-endian) followed by a UTF-8 name selects the bytes held under that name, and
// each read returns the next MTU-sized piece of them, then empty reads.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;

namespace Plugin.BLE.StandIn
{
    public class BandStreamCharacteristic : StandInCharacteristic
    {
        private readonly IDictionary<string, byte[]> held;
        private byte[] selected = Array.Empty<byte>();
        private int position;
        private int mtu;

        public BandStreamCharacteristic(Guid id, IDictionary<string, byte[]> held)
            : base(id)
        {
            this.held = held;
        }

        protected override void Write(byte[] data)
        {
            mtu = BinaryPrimitives.ReadUInt16LittleEndian(data);
            selected = held.TryGetValue(Encoding.UTF8.GetString(data, 2, data.Length - 2), out var bytes)
                ? bytes
                : Array.Empty<byte>();
            position = 0;
        }

        protected override byte[] Read()
        {
            var length = Math.Min(mtu, selected.Length - position);
            var piece = selected.AsSpan(position, length).ToArray();
            position += length;
            return piece;
        }
    }
}
