/*
 * Reads and writes unsigned and signed integers of 1, 2, 3, 4 or 8 bytes to a Stream one byte at a
 * time, in big- or little-endian order. Every typed Read and Write overload widens or narrows to a
 * 64-bit value and goes through WriteUInt64 or ReadUInt64. Those two validate the size and do the
 * byte ordering. Signed values travel as their two's-complement bits, and their sign comes back
 * only through the narrowing cast in the typed readers.
 */
using System;
using System.IO;
using System.Linq;
using System.Numerics;

namespace Quanotia.Utils
{
    public static class IOEx
    {
        public static void WriteUInt64(Stream stream, Endianness endianness, int size, ulong value)
        {
            // Write the bytes into the stream
            if (stream == null)
            {
                throw new ArgumentException("Trying to write null stream.");
            }

            // Sizes 5, 6, 7 and any others outside the list are rejected before any byte is
            // written, so a failed call leaves the stream untouched.
            switch (size)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 8:
                    break;
                default:
                    throw new ArgumentException($"Trying to write {size} bytes integer, which is unsupported. Only 1,2,4,8 are supported.");
            }

            switch (endianness)
            {
                // Most significant byte first: for size 2 and value 0x0102, i=0 shifts by 8 and
                // writes 0x01, then i=1 writes 0x02. Bits above the chosen size are never written.
                case Endianness.Big:
                    // This submits the bytes as big endian format
                    for (var i = 0; i < size; i++)
                    {
                        var byteValue = value >> (8 * (size - i - 1));
                        stream.WriteByte((byte)(byteValue & 0xFF));
                    }
                    break;

                // Least significant byte first, shifting the value down after each byte, so 0x0102
                // with size 2 writes 0x02 then 0x01.
                case Endianness.Little:
                    // This submits the bytes as little endian format
                    for (var i = 0; i < size; i++)
                    {
                        stream.WriteByte((byte)(value & 0xFF));
                        value >>= 8;
                    }
                    break;
            }
        }

        public static void WriteInt64(Stream stream, Endianness endianness, int size, long value)
        {
            // Casting to ulong keeps the two's-complement bits, so -1 written with size 4 becomes
            // FF FF FF FF.
            WriteUInt64(stream, endianness, size, (ulong)value);
        }

        public static ulong ReadUInt64(Stream stream, Endianness endianness, int size)
        {
            if (stream == null)
            {
                throw new ArgumentException("Trying to read from null stream.");
            }
            switch (size)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 8:
                    break;
                default:
                    throw new ArgumentException($"Trying to write {size} bytes integer, which is unsupported. Only 1,2,4,8 are supported.");
            }

            var retValue = 0UL;
            switch (endianness)
            {
                case Endianness.Big:
                    // This reads the bytes as big endian format
                    for (var i = 0; i < size; i++)
                    {
                        var byteValueI = stream.ReadByte();
                        // A read past the end of the stream counts as a 0 byte rather than
                        // failing, so a short stream yields a zero-padded value. For example, one
                        // remaining byte 0x12 read big-endian with size 2 gives 0x1200.
                        if (byteValueI == -1)
                        {
                            byteValueI = 0;
                        }
                        var byteValue = (byte) byteValueI;
                        retValue = (retValue << 8) | byteValue;
                    }
                    break;

                case Endianness.Little:
                    // This reads the bytes as little endian format
                    for (var i = 0; i < size; i++)
                    {
                        var byteValueI = stream.ReadByte();
                        if (byteValueI == -1)
                        {
                            byteValueI = 0;
                        }
                        var byteValue = (byte) byteValueI;
                        // Byte i lands at bit 8*i, so the bytes 02 01 build 0x0102.
                        retValue = retValue | ((ulong)byteValue << (8 * i));
                    }
                    break;
            }

            return retValue;
        }

        public static long ReadInt64(Stream stream, Endianness endianness, int size)
        {
            // No sign extension happens for sizes under 8: four FF bytes give 4294967295 here.
            // Only a caller's narrowing cast, as in ReadInt32, turns that into -1.
            return (long)ReadUInt64(stream, endianness, size);
        }

        /// <summary>
        /// With a single byte the endianness argument makes no difference to the result.
        /// </summary>
        public static byte ReadUInt8(Stream stream, Endianness endianness=Endianness.Big)
        {
            return (byte)ReadUInt64(stream, endianness, 1);
        }

        public static sbyte ReadInt8(Stream stream, Endianness endianness=Endianness.Big)
        {
            // The cast keeps the low byte's bits, so 0xFF reads back as -1.
            return (sbyte)ReadInt64(stream, endianness, 1);
        }

        public static short ReadInt16(Stream stream, Endianness endianness=Endianness.Big)
        {
            return (short)ReadInt64(stream, endianness, 2);
        }

        public static ushort ReadUInt16(Stream stream, Endianness endianness=Endianness.Big)
        {
            return (ushort)ReadUInt64(stream, endianness, 2);
        }

        public static int ReadInt32(Stream stream, Endianness endianness=Endianness.Big)
        {
            return (int)ReadInt64(stream, endianness, 4);
        }

        public static uint ReadUInt32(Stream stream, Endianness endianness=Endianness.Big)
        {
            return (uint)ReadUInt64(stream, endianness, 4);
        }

        public static long ReadInt64(Stream stream, Endianness endianness=Endianness.Big)
        {
            return ReadInt64(stream, endianness, 8);
        }

        public static ulong ReadUInt64(Stream stream, Endianness endianness=Endianness.Big)
        {
            return ReadUInt64(stream, endianness, 8);
        }

        public static void Write(Stream stream, Endianness endianness, byte value)
        {
            WriteUInt64(stream, endianness, 1, value);
        }

        public static void Write(Stream stream, Endianness endianness, sbyte value)
        {
            WriteInt64(stream, endianness, 1, value);
        }

        public static void Write(Stream stream, Endianness endianness, short value)
        {
            WriteInt64(stream, endianness, 2, value);
        }

        public static void Write(Stream stream, Endianness endianness, ushort value)
        {
            WriteUInt64(stream, endianness, 2, value);
        }

        public static void Write(Stream stream, Endianness endianness, int value)
        {
            WriteInt64(stream, endianness, 4, value);
        }

        public static void Write(Stream stream, Endianness endianness, uint value)
        {
            WriteUInt64(stream, endianness, 4, value);
        }

        public static void Write24(Stream stream, Endianness endianness, uint value)
        {
            // Writes the low three bytes, and anything above 24 bits is dropped.
            WriteUInt64(stream, endianness, 3, value);
        }

        public static void Write(Stream stream, Endianness endianness, long value)
        {
            WriteInt64(stream, endianness, 8, value);
        }

        public static void Write(Stream stream, Endianness endianness, ulong value)
        {
            WriteUInt64(stream, endianness, 8, value);
        }
    }
}
