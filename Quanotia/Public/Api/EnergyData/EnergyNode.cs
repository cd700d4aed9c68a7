/*
 * Immutable tree node that holds an id, one static-data record, a list of timestamped dynamic-data
 * records and a list of child nodes. The constructor stores each list by reference without
 * copying, so later changes to the caller's lists show through this node.
 */
using Newtonsoft.Json;
using Quanotia.Public.Metadata;
using System;
using System.Collections.Generic;

namespace Quanotia.Public.Api.EnergyData
{
    public class EnergyNode : IEnergyNode
    {
        public EnergyNode(
            string id,
            EnergyNodeStaticData staticData,
            List<EnergyNodeDynamicData> dynamicData,
            List<IEnergyNode> nodes)
        {
            Id = id;
            StaticData = staticData;
            DynamicData = dynamicData;
            Nodes = nodes;
        }

        /// <summary>
        /// Returns a new Version 2.0 object on every read.
        /// </summary>
        [DER(NotInDER = true)]
        public Version SchemaVersion => new Version(2, 0);

        [DER("System ID", DERRegisterLevel = DERRegisterLevel.No)]
        public string Id { get; }

        public EnergyNodeStaticData StaticData { get; }

        public List<EnergyNodeDynamicData> DynamicData { get; }

        public List<IEnergyNode> Nodes { get; }
    }
}
