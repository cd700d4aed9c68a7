/*
 * Centralizes the JSON and binary serialization used across the program. Three settings blueprints
 * are built lazily by two private factory methods and held in static fields, so every caller of a
 * blueprint property shares one instance. The formatted-JSON helpers and
 * GetForTelemetryIgnoreErrors instead start from a fresh settings object on each call and then
 * adjust it. Redis cache items go through JSON with embedded type names and then UTF-16 bytes,
 * while ToByteArray and FromByteArray use BinaryFormatter. The date handling and converter list
 * are written out separately in GetSettingsSerializer, GetSettingsBlueprint and
 * GetTelemetryBlueprint, so their output matches only while they are kept alike.
 */
namespace Quanotia.Utils
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Runtime.Serialization.Formatters.Binary;
  using System.Text;

  using Newtonsoft.Json;
  using Newtonsoft.Json.Converters;
  using Newtonsoft.Json.Serialization;

  using NodaTime.Serialization.JsonNet;

  using Quanotia.Contracts.Telemetry;
  using Quanotia.Units;

  public static class Serialization
  {
    /// <summary>
    /// Built on first read with nulls ignored and then cached; later reads return the same object,
    /// so any change a caller makes to it is seen by every later caller.
    /// </summary>
    public static JsonSerializerSettings SettingsIgnoreNullsBlueprint
    {
      get
      {
        if (settingsIgnoreNullsBlueprint == null)
        {
          settingsIgnoreNullsBlueprint = GetSettingsBlueprint(false);
        }

        return settingsIgnoreNullsBlueprint;
      }
    }

    /// <summary>
    /// Same caching as the ignore-nulls blueprint, but null members are written out.
    /// </summary>
    public static JsonSerializerSettings SettingsIncludeNullsBlueprint
    {
      get
      {
        if (settingsIncludeNullsBlueprint == null)
        {
          settingsIncludeNullsBlueprint = GetSettingsBlueprint(true);
        }

        return settingsIncludeNullsBlueprint;
      }
    }

    /// <summary>
    /// Cached like the other blueprints; it is shared, so callers needing changes should use
    /// GetForTelemetryIgnoreErrors instead.
    /// </summary>
    public static JsonSerializerSettings TelemetrySerializerBlueprint
    {
      get
      {
        if (telemetrySerializerBlueprint == null)
        {
          telemetrySerializerBlueprint = GetTelemetryBlueprint();
        }

        return telemetrySerializerBlueprint;
      }
    }

	/// <summary>
	/// Builds a new settings object on each read, which lets FormattedJson and
	/// FormattedJsonSkipNulls mutate the result without touching other callers. Nulls are written,
	/// enums become their names, and ConfigureForNodaTime adds the NodaTime converters using the
	/// TZDB time zone provider.
	/// </summary>
	public static JsonSerializerSettings QuanotiaFormattedJsonSettings
	{
		get
		{
			var serializerSettings = new JsonSerializerSettings()
			{
				NullValueHandling = NullValueHandling.Include, Converters = new List<JsonConverter>() { new StringEnumConverter(), new QuanotiaUnitsConverter(), new VersionConverter() }
			};

			serializerSettings.ConfigureForNodaTime(NodaTime.DateTimeZoneProviders.Tzdb);
			return serializerSettings;
		}
	}

	public static string FormattedJson<T>(T toSerialize)
	{
	  var settings = QuanotiaFormattedJsonSettings;
		// Ignore drops a property whose value refers back to an object already being written,
		// rather than throwing on the loop.
		settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
		settings.Formatting = Formatting.Indented;
		// Marking every error handled makes Json.NET skip a member whose serialization throws
		// instead of aborting, so the output can silently lack those members.
		settings.Error = (sender, args) => { args.ErrorContext.Handled = true; };

		var str = JsonConvert.SerializeObject(toSerialize, settings);
		return str;
	}

	/// <summary>
	/// Same as above but skips nulls - supports sub object as first generic parameter
	/// </summary>
	/// <param name="toSerialize">the object to serialize</param>
	/// <typeparam name="T">any type</typeparam>
	/// <returns>the string</returns>
	public static string FormattedJsonSkipNulls<T>(T toSerialize)
	{
		var settings = QuanotiaFormattedJsonSettings;
		settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
		settings.Formatting = Formatting.Indented;
		// Overrides the Include set by QuanotiaFormattedJsonSettings; unlike FormattedJson no
		// error handler is set, so a failing member throws.
		settings.NullValueHandling = NullValueHandling.Ignore;

		var str = JsonConvert.SerializeObject(toSerialize, settings);
		return str;
	}

	/// <summary>
	/// The serializer settings.
	/// </summary>
	private static readonly JsonSerializerSettings RedisCacheSerializerSettings = new JsonSerializerSettings
                                                                                 {
																					 TypeNameHandling = TypeNameHandling.Auto
																				 };

		/// <summary>
		/// Serialize data for a Redis cache item
		/// </summary>
		/// <param name="source">The source.</param>
		/// <typeparam name="T">any type to be serialized</typeparam>
		/// <returns>The byte array.</returns>
		public static byte[] SerializeForRedisCache<T>(T source)
		{
			// TypeNameHandling.Auto writes a $type property where an object's runtime type differs
			// from its declared type, so DeserializeForRedisCache can restore derived types; both
			// ends must use these same settings.
			var sourceString = JsonConvert.SerializeObject(source, RedisCacheSerializerSettings);
			// Encoding.Unicode is UTF-16 little-endian, two bytes per char, and GetBytes adds no
			// byte-order mark: the JSON {} becomes 4 bytes.
			return Encoding.Unicode.GetBytes(sourceString);
		}

		/// <summary>
		/// Deserialize data for a Redis cache item
		/// </summary>
		/// <param name="source">The source.</param>
		/// <typeparam name="T">any type to be deserialized</typeparam>
		/// <returns>The deserialized object.</returns>
		public static T DeserializeForRedisCache<T>(this byte[] source)
		{
			// Must decode with the same UTF-16 encoding used by SerializeForRedisCache; reading
			// the bytes as UTF-8 would give different text.
			var resultString = Encoding.Unicode.GetString(source);
			return JsonConvert.DeserializeObject<T>(resultString, RedisCacheSerializerSettings);
		}

    public static byte[] ToByteArray(this object instance)
    {
      // A null instance yields null rather than an empty array.
      if (instance == null) 
        return null;

      var bf = new BinaryFormatter();
      using (var stream = new MemoryStream())
      {
        // BinaryFormatter throws SerializationException for types not marked serializable.
        bf.Serialize(stream, instance);
        return stream.ToArray();
      }
    }

    public static T FromByteArray<T>(this byte[] byteArray) where T : class
    {
      // With the class constraint, default(T) is null, mirroring ToByteArray.
      if (byteArray == null)
        return default(T);

      // The as cast below returns null, not an exception, when the stored object is not a T.
      var bf = new BinaryFormatter();
      using (var stream = new MemoryStream(byteArray))
        return bf.Deserialize(stream) as T;
    }

    /// <summary>
    /// Gets the settings serializer.
    /// </summary>
    /// <param name="includeNulls">if set to <c>true</c> [include nulls].</param>
    /// <returns>A json serializer</returns>
    public static JsonSerializer GetSettingsSerializer(bool includeNulls)
        {
            // Returns a new JsonSerializer per call, configured like GetSettingsBlueprint: dates
            // are converted to UTC and written with the "u" universal sortable pattern ending in
            // Z, and date-like strings are read back as DateTimeOffset.
            var serializer = new JsonSerializer
                             {
                                 NullValueHandling = includeNulls ? NullValueHandling.Include : NullValueHandling.Ignore,
                                 DateParseHandling = DateParseHandling.DateTimeOffset,
                                 DateFormatString = "u",
                                 DateFormatHandling = DateFormatHandling.IsoDateFormat,
                                 DateTimeZoneHandling = DateTimeZoneHandling.Utc
                             };

            // Json.NET uses the first converter in the list whose CanConvert accepts the type, so
            // order matters when two converters accept the same type.
            serializer.Converters.Add(new SuperSmartVersionConverter());
            serializer.Converters.Add(new StringEnumConverter());
            serializer.Converters.Add(new QuanotiaUnitsConverter());
            serializer.Converters.Add(new InstantConverter());
            serializer.Converters.Add(new NullableInstantConverter());

            return serializer;
        }

        /// <summary>
        /// Gets the telemetry serializer settings that ignore errors
        /// </summary>
        /// <returns>configured json serializer settings</returns>
        public static JsonSerializerSettings GetForTelemetryIgnoreErrors()
        {
            // Starts from a fresh blueprint rather than the cached TelemetrySerializerBlueprint,
            // so the changes below do not leak into that shared instance.
            var serializer = GetTelemetryBlueprint();
            serializer.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            serializer.Formatting = Formatting.Indented;
            // Errors are swallowed as in FormattedJson, so failing members are left out of the
            // telemetry output.
            serializer.Error = (sender, args) => { args.ErrorContext.Handled = true; };

            return serializer;
        }

        /// <summary>
        /// does all the settings adjustments that are needed to make things work - initially for instant and version
        /// </summary>
        /// <param name="includeNulls">if set to <c>true</c> [include nulls].</param>
        /// <returns>serializer settings that are hopefully 'fit for purpose'</returns>
        private static JsonSerializerSettings GetSettingsBlueprint(bool includeNulls)
        {
            // Feeds both cached blueprint properties; only NullValueHandling differs between them.
            var settings = new JsonSerializerSettings
                             {
                                 NullValueHandling = includeNulls ? NullValueHandling.Include : NullValueHandling.Ignore,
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

        private static JsonSerializerSettings GetTelemetryBlueprint()
        {
            // Matches GetSettingsBlueprint with nulls ignored, plus ExplodedFrameConverter at the
            // end of the converter list.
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
        /// These three fields stay null until the matching property is first read.
        /// </summary>
        private static JsonSerializerSettings settingsIgnoreNullsBlueprint = null;
    
        private static JsonSerializerSettings settingsIncludeNullsBlueprint = null;

        private static JsonSerializerSettings telemetrySerializerBlueprint = null;
    }
}
