/*
 * Json.NET enum converter that reads a string token into T and falls back to a fixed default when
 * that string does not parse.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Quanotia.Contracts.Telemetry.Json
{
    public class DefaultValueStringEnumConverter<T> : StringEnumConverter where T: struct
    {
        private readonly T defaultValue;


        public DefaultValueStringEnumConverter(T defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Only T itself matches; a nullable T property does not use this converter.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(T);
        }

        /// <summary>
        /// The base StringEnumConverter read logic is not used. Enum.TryParse also accepts numeric
        /// strings such as "3", so an undefined number can come back as a T value instead of the
        /// default.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            T result;
            // A token that is not a string yields the default; Enum.TryParse here is case-sensitive.
            return Enum.TryParse<T>(reader.Value as string, out result) ? result : defaultValue;
        }
    }
}
