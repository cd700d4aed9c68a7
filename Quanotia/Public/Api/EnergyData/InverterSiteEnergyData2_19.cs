/*
 * Holds the same bundle as InverterSiteEnergyData, but with readings typed as
 * InverterSiteDynamicData2_19, so the PV string and battery detail stays reachable. Static data
 * and nodes keep the same types, and the lists are stored as passed.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.EnergyData
{
   public class InverterSiteEnergyData2_19
   {
      public InverterSiteEnergyData2_19(string id, InverterSiteStaticData staticData, List<InverterSiteDynamicData2_19> dynamicData, List<IEnergyNode> nodes)
      {
         Id = id;
         StaticData = staticData;
         DynamicData = dynamicData;
         Nodes = nodes;
      }

      public string Id { get; }

      public InverterSiteStaticData StaticData { get; }
      
      public List<InverterSiteDynamicData2_19> DynamicData { get; }
      
      public List<IEnergyNode> Nodes { get; }
   }
}
