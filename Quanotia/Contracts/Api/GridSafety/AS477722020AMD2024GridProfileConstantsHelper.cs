/*
 * Tells which of four fixed grid safety profiles a GridSafetyProfileDescriptorDto refers to, by
 * comparing its ProfileId with four hard-coded Guids. The Is* flags and
 * GetAS477722020AMD2024GridProfileEnumType both read the same private Guid properties. Changing
 * one Guid therefore changes every answer about that profile at once.
 */
using System;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class AS477722020AMD2024GridProfileConstantsHelper
    {

        public AS477722020AMD2024GridProfileConstantsHelper(GridSafetyProfileDescriptorDto gridSafetyProfile)
        {
            GridSafetyProfile = gridSafetyProfile;
        }

        public GridSafetyProfileDescriptorDto GridSafetyProfile { get; }

        public bool IsAS477722020AustraliaA => GridSafetyProfile.ProfileId == AS477722020AMD2024AustraliaA;

        public bool IsAS477722020AustraliaB => GridSafetyProfile.ProfileId == AS477722020AMD2024AustraliaB;

        public bool IsAS477722020AustraliaC => GridSafetyProfile.ProfileId == AS477722020AMD2024AustraliaC;

        public bool IsAS477722020NewZealand => GridSafetyProfile.ProfileId == AS477722020AMD2024NewZealand;

        /// <summary>
        /// These are expression-bodied, so each access parses the string again and yields a new
        /// Guid. Guid equality compares values, so the == checks still match.
        /// </summary>
        private static Guid AS477722020AMD2024AustraliaA => Guid.Parse("51BF7BA7-1C0A-4BD6-ABAD-05BBA87B7006");
        private static Guid AS477722020AMD2024AustraliaB => Guid.Parse("65B8D06D-1004-4104-966F-D9C5B68BDF32");
        private static Guid AS477722020AMD2024AustraliaC => Guid.Parse("A416EA50-32C6-4E87-A70D-887AC541EF13");
        private static Guid AS477722020AMD2024NewZealand => Guid.Parse("37781E0B-CC1C-4397-9B76-1E1A3C8B6048");

        public AS477722020AMD2024GridProfileEnum GetAS477722020AMD2024GridProfileEnumType() {
            // The guards run top to bottom and the first match wins. Any ProfileId outside the
            // four maps to Unknown rather than throwing, so callers must handle Unknown.
            return GridSafetyProfile.ProfileId switch
            {
                var profileId when profileId == AS477722020AMD2024AustraliaA => AS477722020AMD2024GridProfileEnum.AS477722020AMD2024AustraliaA,
                var profileId when profileId == AS477722020AMD2024AustraliaB => AS477722020AMD2024GridProfileEnum.AS477722020AMD2024AustraliaB,
                var profileId when profileId == AS477722020AMD2024AustraliaC => AS477722020AMD2024GridProfileEnum.AS477722020AMD2024AustraliaC,
                var profileId when profileId == AS477722020AMD2024NewZealand => AS477722020AMD2024GridProfileEnum.AS477722020AMD2024NewZealand,
                _ => AS477722020AMD2024GridProfileEnum.Unknown,
            };
        }

    }

}
