/*
 * Writes a value into a JSON tree at a dotted path, creating intermediate objects where a key is
 * missing.
 */
using Newtonsoft.Json.Linq;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public class SettingsBuilderHelper
    {
        public static void AddValue(JToken subsection, string settingPath, JToken value)
        {
            // Splits at the first dot and recurses on the rest: "a.b.c" sets
            // subsection["a"]["b"]["c"], reusing existing "a" and "b" objects.
            int index = settingPath.IndexOf('.');

            if (index == -1)
            {
                subsection[settingPath] = value;
            }
            else
            {
                var secondPath = settingPath.Substring(0, index);

                if (subsection[secondPath] == null)
                {
                    subsection[secondPath] = new JObject();
                }
                AddValue(subsection[secondPath], settingPath.Substring(index + 1), value);
            }
        }
    }
}
