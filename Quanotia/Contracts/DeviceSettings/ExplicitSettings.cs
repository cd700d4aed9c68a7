using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quanotia.Utils;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Immutable state-of-charge limits; each value is expected within 0 to 100, and null means no
    /// explicit limit.
    /// </summary>
    public class ExplicitSettings
    {
        public ExplicitSettings(
            int? minOnGridSoC0to100,
            int? maxOnGridSoC0to100,
            int? minOffGridSoC0to100,
            int? maxOffGridSoC0to100)
        {
            MinOnGridSoC0to100 = minOnGridSoC0to100;
            MaxOnGridSoC0to100 = maxOnGridSoC0to100;
            MinOffGridSoC0to100 = minOffGridSoC0to100;
            MaxOffGridSoC0to100 = maxOffGridSoC0to100;
        }

        public int? MinOnGridSoC0to100 { get; }

        public int? MaxOnGridSoC0to100 { get; }

        public int? MinOffGridSoC0to100 { get; }

        public int? MaxOffGridSoC0to100 { get; }

        // This needs to work with null values, and because the input
        // can be null or a single object it's easier for us to do a null check and hand up a list.
        // Other places in the system are far more uncertain and could have unique issues - this is an obscure,
        // edge case.
        public static ExplicitSettings FromJson(string json)
        {
            // Null or empty stored JSON yields null rather than throwing.
            if (string.IsNullOrEmpty(json))
                return null;

            // The stored JSON is a list, so it is read as a list and reduced to one item.
            var settingsList = JsonConvert.DeserializeObject<List<ExplicitSettings>>(
                json,
                Serialization.SettingsIncludeNullsBlueprint);
            // Only the first entry is used; an empty list gives null and further entries are
            // ignored.
            var first = settingsList.FirstOrDefault();
            return first;
        }
    }
}
