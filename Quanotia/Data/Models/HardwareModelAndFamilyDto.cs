/*
 * Immutable description of one hardware model: ids, names, marketing names and two flags. The
 * numeric family id becomes the HardwareFamily enum, and the model is resolved from Name on
 * request.
 */
using Quanotia.HardwareConfigurations;

namespace Quanotia.Data.Models
{
    public class HardwareModelAndFamilyDto
    {
        public HardwareModelAndFamilyDto(int id, int hardwareFamilyId, string name, string displayName,
            bool isGridTie, string hardwareFamilyName, bool displayInLargeInstaller, string marketingDisplayName, string marketingShortCode)
        {
            Id = id;
            // A C# enum cast does not check range, so an id with no matching HardwareFamily member
            // still becomes that numeric enum value.
            HardwareFamily = (HardwareFamily) hardwareFamilyId;
            Name = name;
            DisplayName = displayName;
            IsGridTie = isGridTie;
            HardwareFamilyName = hardwareFamilyName;
            DisplayInLargeInstaller = displayInLargeInstaller;
            MarketingDisplayName = marketingDisplayName;
            MarketingShortCode = marketingShortCode;
        }

        public int Id { get; }
        public HardwareFamily HardwareFamily { get; }
        public string Name { get; }
        public string DisplayName { get; }
        public bool IsGridTie { get; }
        public string HardwareFamilyName { get; }
        public bool DisplayInLargeInstaller { get; }
        public string MarketingDisplayName { get; }
        public string MarketingShortCode { get; }
        /// <summary>
        /// Name is parsed through HardwareModelHelpers.ParseModelName on every call, and the result
        /// is not cached.
        /// </summary>
        public HardwareModel GetModel() => HardwareModelHelpers.ParseModelName(Name);
    }
}
