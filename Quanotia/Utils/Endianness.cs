/*
 * Byte order, with Big as the zero default; each order has a longer alias.
 */
namespace Quanotia.Utils
{
    public enum Endianness
    {
        Big = 0, BigEndian = 0,
        Little = 1, LittleEndian = 1,
    }
}
