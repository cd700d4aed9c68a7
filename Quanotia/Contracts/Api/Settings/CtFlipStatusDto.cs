/*
 * Carries nullable CT1 and CT2 flip flags plus a MetersDto listing meters and their CTs; the
 * parameterless constructor leaves all three null.
 */
using NodaTime;
using System.Diagnostics.CodeAnalysis;

namespace Quanotia.Contracts.Api.Settings
{
    public class CtFlipStatusDto
    {
        public CtFlipStatusDto()
        {
        }

        public CtFlipStatusDto(bool? isCt1Flipped, bool? isCt2Flipped, MetersDto extended)
        {
            IsCt1Flipped = isCt1Flipped;
            IsCt2Flipped = isCt2Flipped;
            Extended = extended;
        }

        public bool? IsCt1Flipped { get; set; }
        public bool? IsCt2Flipped { get; set; }
        public MetersDto Extended { get; set; }
    }
}
