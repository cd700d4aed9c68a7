/*
 * House-load variant of EnergyNodeStaticData that adds no members of its own.
 */
using Newtonsoft.Json;
using Quanotia.Public.Metadata;
using System.Collections.Generic;

namespace Quanotia.Public.Api.EnergyData
{
    public class HouseNodeStaticData
        : EnergyNodeStaticData
    {
        public HouseNodeStaticData(string id, string type, Dictionary<string, EnergyValueMetadata> dynamicDataMetadata) 
            : base(id, type, dynamicDataMetadata)
        {
        }

        /// <summary>
        /// Default instance with the literal id "HouseLoad", type HouseLoadType and null
        /// DynamicDataMetadata.
        /// </summary>
        public HouseNodeStaticData() : this("HouseLoad", HouseLoadType, null) { }
    }
}
