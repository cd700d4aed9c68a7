/*
 * Wraps a RossDeviceTelemetry, either given directly or parsed from JSON, and turns it back into
 * JSON using shared serializer settings from Quanotia.Utils. Parsing through the string
 * constructor also calls RebuildDataBackedBands when the inverter, or any battery comms unit, has
 * raw bands but no banded data. A separate set of system status settings is built once on first
 * use. It skips null values, keeps date strings unparsed, reads versions leniently and refuses any
 * DateTime that lacks its own converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quanotia.Utils;

namespace Quanotia.Contracts.Telemetry
{
    public class RossDeviceTelemetryBuilder
    {
        private static JsonSerializerSettings systemStatusJsonSettings;

        public RossDeviceTelemetryBuilder(RossDeviceTelemetry rossTelemetry)
        {
            Data = rossTelemetry;
        }

        public RossDeviceTelemetryBuilder(string data)
        {
            Data = JsonConvert.DeserializeObject<RossDeviceTelemetry>(data, JsonSerializerSettings);

            // Because && binds tighter than ||, this is true when the inverter has null or empty
            // DataBands with non-empty RawDataBands, or when any comms unit matches that pattern;
            // Any() != true treats null as empty.
            if (Data?.Inverter?.DataBands?.Any() != true && Data?.Inverter?.RawDataBands?.Any() == true || Data?.Batteries?.CommsUnits?.Any(c =>
                    c.Value.DataBands?.Any() != true && c.Value.RawDataBands?.Any() == true) == true)
            {
                // Null banded frames, that have raw frames, needs to be rebuilt
                Data.RebuildDataBackedBands();
            }
        }

        public RossDeviceTelemetry Data { get; private set; }

        public string GetSafeJson()
        {
            // Uses GetForTelemetryIgnoreErrors rather than the blueprint settings that Json uses.
            return JsonConvert.SerializeObject(Data, Quanotia.Utils.Serialization.GetForTelemetryIgnoreErrors());
        }

        public string Json => JsonConvert.SerializeObject(Data, JsonSerializerSettings);

        public static JsonSerializerSettings JsonSerializerSettings => Quanotia.Utils.Serialization.TelemetrySerializerBlueprint;

        /// <summary>
        /// Built on first access and reused after that.
        /// </summary>
        public static JsonSerializerSettings SystemStatusSerializerSettings =>
            systemStatusJsonSettings ?? (systemStatusJsonSettings = GetSystemStatusSettings());

        public static JsonSerializerSettings GetSystemStatusSettings()
        {
            // DateParseHandling.None keeps date-like strings as plain strings, so only explicit
            // converters turn them into dates.
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateParseHandling = DateParseHandling.None,
                Converters = new List<JsonConverter>
                {
                    new SuperSmartVersionConverter(),
                    new RejectUnmarkedDateTimesConverter()
                }
            };
            return jsonSerializerSettings;
        }

        /// <summary>
        /// Registered in the system status settings so that any DateTime property without its own
        /// converter attribute fails on both read and write; a converter set on the property takes
        /// precedence over this one.
        /// </summary>
        private class RejectUnmarkedDateTimesConverter : DateTimeConverterBase
        {
            public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new InvalidOperationException("Each time property needs to specify a converter. DateTime is just too tricky to rely on defaults");
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new InvalidOperationException("Each time property needs to specify a converter. DateTime is just too tricky to rely on defaults");
            }
        }

        /// <summary>
        /// Reads the same property as JsonSerializerSettings.
        /// </summary>
        public static JsonSerializerSettings GetJsonSerializerSettingsBlueprint()
        {
            return Quanotia.Utils.Serialization.TelemetrySerializerBlueprint;
        }
    }
}
