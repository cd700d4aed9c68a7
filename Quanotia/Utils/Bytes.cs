/*
 * Reads and writes fixed-width integers at an offset in a byte array. Every typed getter goes
 * through ReadUInt64 and every Set overload goes through WriteUInt64, and they differ only in the
 * byte count they pass. A read builds an unsigned 64-bit value and the getter casts it to its own
 * type, so signed results take their sign from the field's top bit. Floats travel as the bit
 * pattern of a 32-bit integer. Offsets are not checked here, and a field running past the array
 * end throws from the array access.
 */
using System;

namespace Quanotia.Utils
{
    /// <summary>
    /// Reads and writes integers and floats at an offset in a byte array, in the given byte order
    /// (the array counterpart of <see cref="IOEx"/>).
    /// </summary>
    public static class Bytes
    {
        public static short GetInt16(this byte[] bytes, int offset, Endianness endianness)
        {
            // The cast keeps the low 16 bits, so the big-endian bytes FF FE read as 0xFFFE and
            // come out as -2.
            return (short)ReadUInt64(bytes, offset, endianness, 2);
        }

        public static ushort GetUInt16(this byte[] bytes, int offset, Endianness endianness)
        {
            return (ushort)ReadUInt64(bytes, offset, endianness, 2);
        }

        public static uint GetUInt24(this byte[] bytes, int offset, Endianness endianness)
        {
            // Three bytes fill only the low 24 bits, so the result lies between 0 and 16777215.
            return (uint)ReadUInt64(bytes, offset, endianness, 3);
        }

        public static int GetInt32(this byte[] bytes, int offset, Endianness endianness)
        {
            return (int)ReadUInt64(bytes, offset, endianness, 4);
        }

        public static uint GetUInt32(this byte[] bytes, int offset, Endianness endianness)
        {
            return (uint)ReadUInt64(bytes, offset, endianness, 4);
        }

        public static ulong GetUInt48(this byte[] bytes, int offset, Endianness endianness)
        {
            return ReadUInt64(bytes, offset, endianness, 6);
        }

        public static ulong GetUInt64(this byte[] bytes, int offset, Endianness endianness)
        {
            return ReadUInt64(bytes, offset, endianness, 8);
        }

        public static float GetSingle(this byte[] bytes, int offset, Endianness endianness)
        {
            return BitConverter.Int32BitsToSingle(GetInt32(bytes, offset, endianness));
        }

        public static void Set(byte[] bytes, int offset, Endianness endianness, short value)
        {
            // Casting a negative short to ulong sign-extends it, and WriteUInt64 keeps only the
            // low two bytes, so -2 is written as FF FE big-endian.
            WriteUInt64(bytes, offset, endianness, 2, (ulong)value);
        }

        public static void Set(byte[] bytes, int offset, Endianness endianness, ushort value)
        {
            WriteUInt64(bytes, offset, endianness, 2, value);
        }

        public static void Set(byte[] bytes, int offset, Endianness endianness, int value)
        {
            WriteUInt64(bytes, offset, endianness, 4, (ulong)value);
        }

        public static void Set(byte[] bytes, int offset, Endianness endianness, uint value)
        {
            WriteUInt64(bytes, offset, endianness, 4, value);
        }

        public static void Set(byte[] bytes, int offset, Endianness endianness, long value)
        {
            WriteUInt64(bytes, offset, endianness, 8, (ulong)value);
        }

        public static void Set(byte[] bytes, int offset, Endianness endianness, ulong value)
        {
            WriteUInt64(bytes, offset, endianness, 8, value);
        }

        public static void Set(byte[] bytes, int offset, Endianness endianness, float value)
        {
            Set(bytes, offset, endianness, BitConverter.SingleToInt32Bits(value));
        }

        /// <summary>
        /// Writes the low size bytes of value and drops any higher bits.
        /// </summary>
        public static void WriteUInt64(byte[] bytes, int offset, Endianness endianness, int size, ulong value)
        {
            for (var i = 0; i < size; i++)
            {
                // Any endianness other than Big counts as little. Big fills from the last byte
                // backwards because the lowest byte goes out first: 0x1234 with size 2 puts 0x34
                // at offset+1 and 0x12 at offset.
                var index = endianness == Endianness.Big ? offset + size - i - 1 : offset + i;
                bytes[index] = (byte)(value & 0xFF);
                value >>= 8;
            }
        }

        private static ulong ReadUInt64(byte[] bytes, int offset, Endianness endianness, int size)
        {
            var result = 0UL;
            for (var i = 0; i < size; i++)
            {
                // Each step shifts the result left by a byte, so the first byte visited becomes
                // the most significant: the bytes 12 34 give 0x1234 read Big and 0x3412 read
                // little.
                var index = endianness == Endianness.Big ? offset + i : offset + size - i - 1;
                result = (result << 8) | bytes[index];
            }

            return result;
        }
    }
}
