/*
 * Converts an integer current-direction bitmap into per-CT flip flags and back. There are two bit
 * layouts. In the two-CT layout, bit 0x01 is CT1 and 0x02 is CT2. In the three-CT-plus-neutral
 * layout, 0x01 is neutral and 0x02, 0x04 and 0x08 are CT1 to CT3, so the same bitmap reads
 * differently under each layout. Encoding never sets bits outright; it XORs the requested bits
 * into the existing bitmap, toggling them.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public static class CtFlipStatusEncoder
    {
        /// <summary>
        /// A missing bitmap gives both flags as null rather than false.
        /// </summary>
        public static CtFlipDecoded Decode(int? currentDirectionBitMap)
        {
            if (!currentDirectionBitMap.HasValue)
            {
                return new CtFlipDecoded { IsCt1Flipped = null, IsCt2Flipped = null };
            }

            return new CtFlipDecoded
            {
                IsCt1Flipped = IsSet(currentDirectionBitMap, 1),
                IsCt2Flipped = IsSet(currentDirectionBitMap, 2)
            };
        }

        /// <summary>
        /// A true argument toggles that CT's bit and false leaves it alone. For example, existing 3
        /// with CT1 true and CT2 false gives 3 ^ 1 = 2, so CT1 then reads unflipped. Bits above
        /// 0x02 pass through unchanged.
        /// </summary>
        public static int Encode(int existingCurrentDirectionBitMap, bool flipCurrentFlipCt1Value, bool flipCurrentFlipCt2Value)
        {
            int flipCt1 = flipCurrentFlipCt1Value ? 1 : 0;
            int flipCt2 = flipCurrentFlipCt2Value ? 2 : 0;

            int newBitMap = existingCurrentDirectionBitMap ^ (flipCt1 | flipCt2);
            return newBitMap;
        }

        public static CtFlipThreeCtNeutralDecoded DecodeThreeCtNeutral(int? currentDirectionBitMap)
        {
            if (!currentDirectionBitMap.HasValue)
            {
                return new CtFlipThreeCtNeutralDecoded(null, null, null, null);
            }

            return new CtFlipThreeCtNeutralDecoded(
                IsSet(currentDirectionBitMap, 0x01),
                IsSet(currentDirectionBitMap, 0x02),
                IsSet(currentDirectionBitMap, 0x04),
                IsSet(currentDirectionBitMap, 0x08));
        }

        /// <summary>
        /// Null flags count as false and leave their bit as it is. For example, existing 0x05 with
        /// only CT2 true gives 0x05 ^ 0x04 = 0x01.
        /// </summary>
        public static int EncodeThreeCtNeutral(int existingCurrentDirectionBitMap, CtFlipThreeCtNeutralDecoded flipCurrentValues)
        {
            int flipNeutral = flipCurrentValues.IsNeutralFlipped ?? false ? 0x01 : 0;
            int flipCt1 = flipCurrentValues.IsCt1Flipped ?? false ? 0x02 : 0;
            int flipCt2 = flipCurrentValues.IsCt2Flipped ?? false ? 0x04 : 0;
            int flipCt3 = flipCurrentValues.IsCt3Flipped ?? false ? 0x08 : 0;

            int newBitMap = existingCurrentDirectionBitMap ^ (flipNeutral | flipCt1 | flipCt2 | flipCt3);
            return newBitMap;
        }

        /// <summary>
        /// Returns true only when every bit of lookingFor is set in v, and null when v has no
        /// value.
        /// </summary>
        private static bool? IsSet(int? v, int lookingFor)
        {
            return v.HasValue ? (v & lookingFor) == lookingFor : (bool?)null;
        }

        public class CtFlipDecoded
        {
            public bool? IsCt1Flipped { get; set; }
            public bool? IsCt2Flipped { get; set; }
        }

        public class CtFlipThreeCtNeutralDecoded
        {
            public CtFlipThreeCtNeutralDecoded(bool? isNeutralFlipped, bool? isCt1Flipped, bool? isCt2Flipped, bool? isCt3Flipped)
            {
                IsNeutralFlipped = isNeutralFlipped;
                IsCt1Flipped = isCt1Flipped;
                IsCt2Flipped = isCt2Flipped;
                IsCt3Flipped = isCt3Flipped;
            }

            public bool? IsNeutralFlipped { get; set; }
            public bool? IsCt1Flipped { get; set; }
            public bool? IsCt2Flipped { get; set; }
            public bool? IsCt3Flipped { get; set; }
        }
    }
}
