/*
 * Builds and caches the Json.NET settings used to write and read web API payloads, telemetry and
 * cached byte data. Two blueprints that differ only in null handling, and a telemetry blueprint
 * that adds a frame converter, are each built on first access and then shared from a static field.
 * Formatted output, readable dumps and the byte helpers build fresh settings on each call, so the
 * changes they make stay local. Bytes made for the Redis cache use UTF-16 and embedded type names,
 * while the general byte helpers use UTF-8 with default settings, so each pair must be used
 * together.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using NodaTime;
using NodaTime.Serialization.JsonNet;
using NodaTime.Text;

namespace Quanotia.Utils
{
    public static class WebApiSerialization
    {
        /// <summary>
        /// Built on the first read and then returned as the same instance, so a caller that changes
        /// it changes it for every later caller.
        /// </summary>
        public static JsonSerializerSettings SettingsIgnoreNullsBlueprint
        {
            get
            {
                return settingsIgnoreNullsBlueprint ??
                       (settingsIgnoreNullsBlueprint = GetSettingsBlueprint(false));
            }
        }

        public static JsonSerializerSettings SettingsIncludeNullsBlueprint
        {
            get
            {
                return settingsIncludeNullsBlueprint ??
                       (settingsIncludeNullsBlueprint = GetSettingsBlueprint(true));
            }
        }

        public static JsonSerializerSettings TelemetrySerializerBlueprint
        {
            get
            {
                return telemetrySerializerBlueprint ??
                       (telemetrySerializerBlueprint = GetTelemetryBlueprint());
            }
        }

        /// <summary>
        /// Unlike the blueprints, each read builds a new object, which lets the formatted-output
        /// helpers set their own options without affecting other callers.
        /// </summary>
        public static JsonSerializerSettings QuanotiaFormattedJsonSettings
        {
            get
            {
                var settings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Include,
                    Converters = new List<JsonConverter>
                        {
                            new StringEnumConverter(),
                            new QuanotiaUnitsConverter(),
                            new VersionConverter(),
                            new NodaPatternConverter<LocalDate>(LocalDatePattern.Create("dd/MM/yyyy", CultureInfo.InvariantCulture)),
                        },
                };

                // This runs after the LocalDate pattern converter is added, and Json.NET uses the
                // first listed converter that can handle a type, so local dates keep the
                // day/month/year form rather than the NodaTime default.
                settings.ConfigureForNodaTime(DateTimeZoneProviders.Tzdb);

                return settings;
            }
        }

        public static string FormattedJson<T>(T toSerialize)
        {
            var settings = QuanotiaFormattedJsonSettings;
            settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            settings.Formatting = Formatting.Indented;
            // Every serialization error is marked handled, so a member that fails to serialize is
            // skipped and the call still returns text instead of throwing.
            settings.Error = (sender, args) => { args.ErrorContext.Handled = true; };

            var result = JsonConvert.SerializeObject(toSerialize, settings);
            return result;
        }

        public static string FormattedJsonSkipNulls<T>(T toSerialize)
        {
            var settings = QuanotiaFormattedJsonSettings;
            settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            settings.Formatting = Formatting.Indented;
            // This overrides the include-nulls setting the fresh settings object started with.
            settings.NullValueHandling = NullValueHandling.Ignore;

            var result = JsonConvert.SerializeObject(toSerialize, settings);
            return result;
        }

        /// <summary>
        /// Auto type-name handling writes a type marker only where the runtime type differs from
        /// the declared type, so interface- or base-typed members come back as their concrete
        /// types.
        /// </summary>
        private static readonly JsonSerializerSettings RedisCacheSerializerSettings = new JsonSerializerSettings
                                                                                          {
                                                                                              TypeNameHandling =
                                                                                                  TypeNameHandling
                                                                                                  .Auto
                                                                                          };

        public static byte[] SerializeForRedisCache<T>(T source)
        {
            var jsonString = JsonConvert.SerializeObject(source, RedisCacheSerializerSettings);
            // Encoding.Unicode is UTF-16, at two bytes per character for most text, so these bytes
            // can only be read back through DeserializeForRedisCache, not through the UTF-8
            // FromByteArray.
            return Encoding.Unicode.GetBytes(jsonString);
        }

        public static T DeserializeForRedisCache<T>(this byte[] source)
        {
            var jsonString = Encoding.Unicode.GetString(source);
            return JsonConvert.DeserializeObject<T>(jsonString, RedisCacheSerializerSettings);
        }

        /// <summary>
        /// Uses Json.NET's default settings and UTF-8; a null instance gives a null array rather
        /// than the bytes of the JSON literal null.
        /// </summary>
        public static byte[] ToByteArray(this object instance)
        {
            if (instance == null)
            {
                return null;
            }

            var jsonString = JsonConvert.SerializeObject(instance);
            return Encoding.UTF8.GetBytes(jsonString);
        }

        public static T FromByteArray<T>(this byte[] byteArray)
            where T : class
        {
            // A null array gives null, which mirrors ToByteArray's treatment of a null instance.
            if (byteArray == null)
            {
                return default(T);
            }
            else
            {
                var jsonString = Encoding.UTF8.GetString(byteArray);
                return JsonConvert.DeserializeObject<T>(jsonString);
            }
        }

        /// <summary>
        /// Builds a new serializer each call with the same options and converters as
        /// GetSettingsBlueprint, for code that needs a JsonSerializer rather than a settings
        /// object.
        /// </summary>
        public static JsonSerializer GetSettingsSerializer(bool includeNulls)
        {
            var jsonSerializer = new JsonSerializer
            {
                NullValueHandling = includeNulls ? NullValueHandling.Include : NullValueHandling.Ignore,
                DateParseHandling = DateParseHandling.DateTimeOffset,
                DateFormatString = "u",
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc
            };

            jsonSerializer.Converters.Add(new SuperSmartVersionConverter());
            jsonSerializer.Converters.Add(new StringEnumConverter());
            jsonSerializer.Converters.Add(new QuanotiaUnitsConverter());
            jsonSerializer.Converters.Add(new InstantConverter());
            jsonSerializer.Converters.Add(new NullableInstantConverter());

            return jsonSerializer;
        }

        public static JsonSerializerSettings GetForTelemetryIgnoreErrors()
        {
            // Calls the builder directly rather than the cached property, so the changes below
            // never reach the shared TelemetrySerializerBlueprint.
            var settings = GetTelemetryBlueprint();

            settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            settings.Formatting = Formatting.Indented;
            settings.Error = (sender, args) => { args.ErrorContext.Handled = true; };

            return settings;
        }

        private static JsonSerializerSettings GetSettingsBlueprint(bool includeNulls)
        {
            var nullValueHandling = includeNulls ? NullValueHandling.Include : NullValueHandling.Ignore;
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = nullValueHandling,
                DateParseHandling = DateParseHandling.DateTimeOffset,
                DateFormatString = "u",
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                Converters = new List<JsonConverter>
                {
                            new SuperSmartVersionConverter(),
                            new StringEnumConverter(),
                            new QuanotiaUnitsConverter(),
                            new InstantConverter(),
                            new NullableInstantConverter()
                        }
            };

            return settings;
        }

        /// <summary>
        /// Matches the ignore-nulls blueprint, with ExplodedFrameConverter added as the last
        /// converter.
        /// </summary>
        private static JsonSerializerSettings GetTelemetryBlueprint()
        {
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateParseHandling = DateParseHandling.DateTimeOffset,
                DateFormatString = "u",
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                Converters = new List<JsonConverter>
                {
                            new SuperSmartVersionConverter(),
                            new StringEnumConverter(),
                            new QuanotiaUnitsConverter(),
                            new InstantConverter(),
                            new NullableInstantConverter(),
                            new ExplodedFrameConverter()
                        }
            };

            return settings;
        }

        /// <summary>
        /// These three fields stay null until their property is first read, and are filled in from
        /// then on.
        /// </summary>
        private static JsonSerializerSettings settingsIgnoreNullsBlueprint = null;
        private static JsonSerializerSettings settingsIncludeNullsBlueprint = null;
        private static JsonSerializerSettings telemetrySerializerBlueprint = null;
    }
}
