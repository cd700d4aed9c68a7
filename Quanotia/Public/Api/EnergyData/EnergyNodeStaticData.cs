/*
 * Abstract base for per-node static data. It holds the node id, a type label and a dictionary that
 * maps value names to EnergyValueMetadata. Derived types either pass these through the protected
 * constructor or leave them for setters to fill.
 */
using Newtonsoft.Json;
using Quanotia.Public.Metadata;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quanotia.Public.Api.EnergyData
{
    /// <summary>
    /// KnownType lists the derived types that a DataContract serializer may meet in place of this
    /// abstract type.
    /// </summary>
    [KnownType(typeof(InverterSiteStaticData))]
    [KnownType(typeof(InverterNodeStaticData))]
    [KnownType(typeof(HouseNodeStaticData))]
    public abstract class EnergyNodeStaticData
    {
        /// <summary>
        /// Type labels that derived classes pass to the base constructor: HouseNodeStaticData uses
        /// HouseLoadType and InverterNodeStaticData uses InverterType.
        /// </summary>
        public const string HouseLoadType = "Houseload";
        public const string SiteType = "Site";
        public const string InverterType = "Inverter";

        /// <summary>
        /// Runs implicitly from parameterless derived constructors such as
        /// InverterNodeStaticData(), and leaves Id, Type and DynamicDataMetadata null.
        /// </summary>
        public EnergyNodeStaticData() { }

        protected EnergyNodeStaticData(string id, string type,
            Dictionary<string, EnergyValueMetadata> dynamicDataMetadata)
        {
            Id = id;
            Type = type;
            DynamicDataMetadata = dynamicDataMetadata;
        }

        [DER("System Id")]
        public string Id { get; set; }

        [DER(NotInDER = true)]
        public string Type { get; set; }

        [DER(NotInDER = true)]
        public Dictionary<string, EnergyValueMetadata> DynamicDataMetadata { get; set; }
    }
}
