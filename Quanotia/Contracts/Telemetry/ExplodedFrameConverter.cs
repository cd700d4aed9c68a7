/*
 * Makes Json.NET discard a list of data-backed band frames. Reading skips the whole JSON value and
 * returns null, and CanWrite false tells the serializer not to use this converter when writing.
 */
using Newtonsoft.Json;
using Quanotia.Bands;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    public class ExplodedFrameConverter : JsonConverter<List<IDataFrame<DataBackedBand>>>
    {
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, List<IDataFrame<DataBackedBand>> value, JsonSerializer serializer)
        {
        }

        public override List<IDataFrame<DataBackedBand>> ReadJson(JsonReader reader, Type objectType, List<IDataFrame<DataBackedBand>> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The value is skipped over so the reader is positioned at its last token.
            reader.Skip();
            return null;
        }
    }
}
