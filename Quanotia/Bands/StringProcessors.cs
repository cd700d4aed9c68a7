/*
 * Converts between fixed-width ASCII byte fields and strings for several device formats, and swaps
 * byte pairs. Decoders read the requested slice and trim padding, while encoders pass through
 * AdjustStringForLength so the output matches the field width.
 */
namespace Quanotia.Bands
{
    using System.Linq;
    using System.Text;

    public static class StringProcessors
    {
        private const char NUL = '\0';

        public static string GoodweDecode(byte[] raw) => GoodweDecode(raw, 0, raw.Length);

        public static string GoodweDecode(byte[] raw, int start, int length)
        {
            // A start at or past the end returns null rather than an empty string.
            if (start >= raw.Length)
            {
                return null;
            }

            // Clamps an overlong slice: with 10 bytes, start 8 and length 4, only 2 bytes are
            // read.
            if (start + length > raw.Length)
            {
                length = raw.Length - start;
            }

            // Get the N chars as string, and trim off any NUL or Spaces
            var baseString = Encoding.ASCII.GetString(raw, start, length);
            return baseString.Trim(' ', NUL);
        }

        public static string EmsProDecode(byte[] raw, int start, int length) => GoodweDecode(raw, start, length);

        public static byte[] GoodweEncode(string raw, int length)
        {
            // A null string becomes empty here, so it encodes to zero bytes rather than a padded
            // field.
            return Encoding.ASCII.GetBytes(AdjustStringForLength(raw, length, padChar: NUL));
        }

        public static byte[] EmsProEncode(string raw, int length) => GoodweEncode(raw, length);


        public static string PylonHVDecode(byte[] raw) => PylonHVDecode(raw, start: 0, length: raw.Length);

        /// <summary>
        /// Skip and Take tolerate an out-of-range start or length and give an empty string instead
        /// of null, and only NUL is trimmed, so spaces survive.
        /// </summary>
        public static string PylonHVDecode(byte[] raw, int start, int length)
        {
            // Do the complex LINQ -> Enumerable -> Array -> String dance
            return Encoding.ASCII.GetString(raw.Skip(start).Take(length).ToArray()).Trim(NUL);
        }

        public static byte[] PylonHVEncode(string raw, int length)
        {
            return Encoding.ASCII.GetBytes(AdjustStringForLength(raw, length, padChar: NUL));
        }

        public static byte[] SwapPairsWithClone(byte[] raw)
        {
            // When there is an odd number of elements in the original byte array, pad it out with a single byte (as it
            // is a "fail" of SwapPairs to do anything to it otherwise)...
            var paddingToAdd = (raw.Length % 2 == 0) ? new byte[0] : new byte[1];
            // Concat builds a new array, so the caller's bytes stay unchanged; {1,2,3} becomes
            // {1,2,3,0}, then {2,1,0,3}.
            var clone = raw.Concat(paddingToAdd).ToArray();

            SwapPairs(in clone);
            return clone;
        }

        /// <summary>
        /// Needs an even length because raw[index + 1] is read on every step; in fixes only the
        /// array reference, so elements are still written.
        /// </summary>
        private static void SwapPairs(in byte[] raw)
        {
            for (var index = 0; index < raw.Length; index += 2)
            {
                ref var thisEntry = ref raw[index];
                ref var nextEntry = ref raw[index + 1];

                // Both values are read before either write, so neither byte is lost.
                var nextValue = raw[index + 1];
                var thisValue = raw[index];

                // Swapping as promised... :D
                thisEntry = nextValue;
                nextEntry = thisValue;
            }
        }

        private static string AdjustStringForLength(string baseString, int length, char padChar = NUL)
        {
            if (baseString == null)
            {
                return string.Empty;
            }

            // With length 4, "abcdef" gives "abcd" and "ab" gives "ab" plus two pad chars.
            if (baseString.Length > length)
            {
                return baseString.Substring(0, length);
            }

            if (baseString.Length < length)
            {
                var padCount = length - baseString.Length;
                var postPad = string.Join(string.Empty, Enumerable.Repeat(padChar, padCount));
                return string.Concat(baseString, postPad);
            }

            return baseString;
        }
    }
}
