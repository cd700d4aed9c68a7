/*
 * Inverter variant of EnergyNodeStaticData that adds the model name, battery count and models, and
 * software and firmware versions. The parameterless constructor leaves every property null or zero
 * for setters or deserializers to fill. The full constructor fixes Type to InverterType through
 * the base constructor.
 */
using Newtonsoft.Json;
using Quanotia.Public.Metadata;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Public.Api.EnergyData
{
    public class InverterNodeStaticData
        : EnergyNodeStaticData
    {
        /// <summary>
        /// Leaves BatteryModels null and BatteryCount zero until they are set.
        /// </summary>
        public InverterNodeStaticData()
        {
        }

        /// <summary>
        /// The base constructor already sets Id, Type and DynamicDataMetadata before this body
        /// runs. BatteryCount is stored independently of batteryModels, so it need not equal the
        /// number of models.
        /// </summary>
        public InverterNodeStaticData(
                string id,
                string modelName,
                int batteryCount,
                string[] batteryModels,
                string softwareVersion,
                string firmwareVersion,
                Dictionary<string, EnergyValueMetadata> dynamicDataMetadata
            ) : base(id, InverterType, dynamicDataMetadata)
        {
            Id = id;
            ModelName = modelName;
            BatteryCount = batteryCount;
            SoftwareVersion = softwareVersion;
            FirmwareVersion = firmwareVersion;
            DynamicDataMetadata = dynamicDataMetadata;
            // Copies the array into a new list. A null batteryModels makes ToList throw
            // ArgumentNullException.
            BatteryModels = batteryModels.ToList();
        }

        [MelreRa("Inverter Model")]
        public string ModelName { get; set; }

        public int BatteryCount { get; set; }

        /// <summary>
        /// The setter is private. JsonProperty lets Json.NET still assign it during
        /// deserialization, and the same holds for FirmwareVersion.
        /// </summary>
        [JsonProperty]
        public string SoftwareVersion { get; private set; }

        [JsonProperty]
        public string FirmwareVersion { get; private set; }

        [MelreRa("Battery Model")]
        public List<string> BatteryModels { get; set; }
    }
}
