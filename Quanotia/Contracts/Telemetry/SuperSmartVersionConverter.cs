/*
 * Reads System.Version from either a string or an object of version components; writing is left to
 * the base VersionConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quanotia.Contracts.Telemetry
{
    public class SuperSmartVersionConverter : VersionConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.String)
            {
                var fromString = (string) reader.Value;
                // A digits-only string such as "3" becomes 3.0; other strings such as "3.2.1" go
                // through Version.Parse, which throws on unreadable text, including an empty
                // string.
                if (fromString.All(x => char.IsDigit(x)) && int.TryParse(fromString, out var majorVersion))
                {
                    return new Version(majorVersion, 0);
                }

                return Version.Parse(fromString);
            }

            var components = serializer.Deserialize<Dictionary<string, int>>(reader);
            if (components == null)
            {
                return null;
            }

            // A component of -1 means it is unset, so {Major:3, Minor:2, Build:-1, Revision:-1}
            // becomes 3.2; a missing key throws KeyNotFoundException.
            if (components["Build"] == -1 && components["Revision"] == -1)
            {
                return new Version(components["Major"], components["Minor"]);
            }

            if (components["Revision"] == -1)
            {
                return new Version(components["Major"], components["Minor"], components["Build"]);
            }

            return new Version(components["Major"], components["Minor"], components["Build"], components["Revision"]);
        }
    }
}
