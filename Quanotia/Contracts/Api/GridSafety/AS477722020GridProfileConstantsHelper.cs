/*
 * Tells which of four fixed grid safety profiles a GridSafetyProfileDescriptorDto refers to, by
 * comparing its ProfileId with four hard-coded Guids. These Guids differ from the AMD2024
 * helper's, so a profile matches in at most one of the two helpers. The flags and the enum mapping
 * share the same private properties.
 */
using System;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class AS477722020GridProfileConstantsHelper
    {

        public AS477722020GridProfileConstantsHelper(GridSafetyProfileDescriptorDto gridSafetyProfile)
        {
            GridSafetyProfile = gridSafetyProfile;
        }

        public GridSafetyProfileDescriptorDto GridSafetyProfile { get; }

        public bool IsAS477722020AustraliaA => GridSafetyProfile.ProfileId == AS477722020AustraliaA;

        public bool IsAS477722020AustraliaB => GridSafetyProfile.ProfileId == AS477722020AustraliaB;

        public bool IsAS477722020AustraliaC => GridSafetyProfile.ProfileId == AS477722020AustraliaC;

        public bool IsAS477722020NewZealand => GridSafetyProfile.ProfileId == AS477722020NewZealand;

        /// <summary>
        /// Each access parses the string anew. Equality is by value, so comparisons with the
        /// descriptor's ProfileId still hold.
        /// </summary>
        private static Guid AS477722020AustraliaA => Guid.Parse("D7463C8B-B72A-487B-A11A-26DB7F101B9C");
        private static Guid AS477722020AustraliaB => Guid.Parse("491204AB-3C4B-4B16-87EB-891367B58BA0");
        private static Guid AS477722020AustraliaC => Guid.Parse("5235D6BA-2384-463E-8D45-D14C6CB245CF");
        private static Guid AS477722020NewZealand => Guid.Parse("B2C9B222-C53B-4BD3-93FE-C3A7FB828F10");

        public AS477722020GridProfileEnum GetAS477722020GridProfileEnumType() {
            // The first matching guard decides. Any other ProfileId gives
            // AS477722020GridProfileEnum.Unknown.
            return GridSafetyProfile.ProfileId switch
            {
                var profileId when profileId == AS477722020AustraliaA => AS477722020GridProfileEnum.AS477722020AustraliaA,
                var profileId when profileId == AS477722020AustraliaB => AS477722020GridProfileEnum.AS477722020AustraliaB,
                var profileId when profileId == AS477722020AustraliaC => AS477722020GridProfileEnum.AS477722020AustraliaC,
                var profileId when profileId == AS477722020NewZealand => AS477722020GridProfileEnum.AS477722020NewZealand,
                _ => AS477722020GridProfileEnum.Unknown,
            };
        }

    }

}
