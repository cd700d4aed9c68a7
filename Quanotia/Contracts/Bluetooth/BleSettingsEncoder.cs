/*
 * Converts settings and telemetry objects to and from BLE byte payloads. Each encoder serializes
 * an object to JSON with Newtonsoft.Json and passes the string, with UTF-8, to
 * BleByteEncoding.Compress. Each decoder calls BleByteEncoding.Decompress and deserializes the
 * resulting string into the requested type. The class holds no state, so its methods can be called
 * in any order. Most methods share RossDesiredSettings.JsonSerializerSettings, so a payload
 * written by one method decodes with another only if both use the same settings.
 */
using System.Buffers;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Quanotia.Contracts.DeviceSettings;
using ManagedInverterSettings = Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.Bluetooth
{
    /// <summary>
    /// Settings travel as JSON that is compressed with UTF-8 by BleByteEncoding. Encode and decode
    /// must use the same serializer settings for the shapes to round-trip.
    /// </summary>
    public class BleSettingsEncoder
    {
        /// <summary>
        /// DecodeDesiredRelays reads this payload back with the same settings, so changing the
        /// settings here without changing them there breaks the round trip.
        /// </summary>
        public byte[] Encode(RelayDesiredSettings settings)
        {
            // Formatting.None keeps the payload as small as possible for BLE.
            var json = JsonConvert.SerializeObject(settings, Formatting.None, RossDesiredSettings.JsonSerializerSettings);
            return BleByteEncoding.Compress(json, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// DecodeSchedules is the matching decoder and uses the same settings.
        /// </summary>
        public byte[] Encode(ScheduleDesiredSettings settings)
        {
            var json = JsonConvert.SerializeObject(settings, Formatting.None, RossDesiredSettings.JsonSerializerSettings);
            return BleByteEncoding.Compress(json, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Nothing here catches errors, so a failure while decompressing or parsing reaches the
        /// caller.
        /// </summary>
        public RossDesiredSettings DecodeDesired(byte[] bytes)
        {
            var decodedMessage = BleByteEncoding.Decompress(bytes, System.Text.Encoding.UTF8);
            // Desired settings go through RossDesiredSettings.FromJson instead of the generic
            // deserializer.
            return RossDesiredSettings.FromJson(decodedMessage);
        }

        public ScheduleDesiredSettings DecodeSchedules(byte[] bytes)
        {
            var decodedMessage = BleByteEncoding.Decompress(bytes, System.Text.Encoding.UTF8);
            return JsonConvert.DeserializeObject<ScheduleDesiredSettings>(decodedMessage, RossDesiredSettings.JsonSerializerSettings);
        }

        public ErrorTelemetry DecodeError(byte[] bytes)
        {
            var decodedMessage = BleByteEncoding.Decompress(bytes, System.Text.Encoding.UTF8);
            return JsonConvert.DeserializeObject<ErrorTelemetry>(decodedMessage, RossDesiredSettings.JsonSerializerSettings);
        }

        public IDictionary<int, RelayTelemetry> DecodeRelayTelemetry(byte[] bytes)
        {
            // JSON object keys are strings, so Newtonsoft converts each key to an int. For
            // example, "3" becomes key 3. A payload whose JSON is null decodes to null, not to an
            // empty dictionary.
            var decodedMessage = BleByteEncoding.Decompress(bytes, System.Text.Encoding.UTF8);
            return JsonConvert.DeserializeObject<IDictionary<int, RelayTelemetry>>(decodedMessage, RossDesiredSettings.JsonSerializerSettings);
        }

        public RelayDesiredSettings DecodeDesiredRelays(byte[] bytes)
        {
            var decodedMessage = BleByteEncoding.Decompress(bytes, System.Text.Encoding.UTF8);
            return JsonConvert.DeserializeObject<RelayDesiredSettings>(decodedMessage, RossDesiredSettings.JsonSerializerSettings);
        }

        /// <summary>
        /// DecodeManagedSettings is the matching decoder. Keys stay strings on both sides.
        /// </summary>
        public byte[] Encode(IDictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired> settings)
        {
            var json = JsonConvert.SerializeObject(settings, Formatting.None, RossDesiredSettings.JsonSerializerSettings);
            return BleByteEncoding.Compress(json, System.Text.Encoding.UTF8);
        }

        public IList<ErrorTelemetry> DecodeErrors(byte[] errorBytes)
        {
            var decodedMessage = BleByteEncoding.Decompress(errorBytes, System.Text.Encoding.UTF8);
            // Unlike the other decoders, this uses Newtonsoft's default settings rather than
            // RossDesiredSettings.JsonSerializerSettings.
            return JsonConvert.DeserializeObject<IList<ErrorTelemetry>>(decodedMessage);
        }

        public IList<EventTelemetry> DecodeEvents(byte[] eventsBytes)
        {
            var decodedMessage = BleByteEncoding.Decompress(eventsBytes, System.Text.Encoding.UTF8);
            // Also uses default serializer settings, the same as DecodeErrors.
            return JsonConvert.DeserializeObject<IList<EventTelemetry>>(decodedMessage);
        }

        /// <summary>
        /// A null object serializes to the JSON literal null and is still compressed.
        /// </summary>
        public byte[] Encode(object possiblyNullObject, JsonSerializerSettings jsonSerializerSettings)
        {
            // No Formatting argument is passed, so the layout comes from the caller's settings.
            // For example, settings with Formatting.Indented give a larger payload. Only a decoder
            // that uses compatible settings can read it back.
            var jsonMessage = JsonConvert.SerializeObject(possiblyNullObject, jsonSerializerSettings);
            var encodedMessage = BleByteEncoding.Compress(jsonMessage, System.Text.Encoding.UTF8);
            return encodedMessage;
        }

        public byte[] Encode(object possiblyNullObject)
        {
            // Like the overload above, this passes no Formatting.None. It uses the shared
            // settings, so any typed decoder that shares those settings can read its output.
            var jsonMessage = JsonConvert.SerializeObject(possiblyNullObject, RossDesiredSettings.JsonSerializerSettings);
            var encodedMessage = BleByteEncoding.Compress(jsonMessage, System.Text.Encoding.UTF8);
            return encodedMessage;
        }

        public IDictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired> DecodeManagedSettings(byte[] bytes)
        {
            // A string key that doesn't match an entry simply becomes a new dictionary entry. A
            // JSON null gives a null result, which callers must check.
            var decodedMessage = BleByteEncoding.Decompress(bytes, System.Text.Encoding.UTF8);
            return JsonConvert.DeserializeObject<IDictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired>>(decodedMessage, RossDesiredSettings.JsonSerializerSettings);
        }
    }
}
