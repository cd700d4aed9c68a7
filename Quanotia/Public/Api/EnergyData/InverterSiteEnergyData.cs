/*
 * Bundles one site's id, its static description, a list of InverterSiteDynamicData readings and
 * its energy nodes. The properties are get-only, but the lists they return can still be changed in
 * place.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.EnergyData
{
   public class InverterSiteEnergyData
   {
      public InverterSiteEnergyData(string id, InverterSiteStaticData staticData, List<InverterSiteDynamicData> dynamicData, List<IEnergyNode> nodes)
      {
         Id = id;
         StaticData = staticData;
         DynamicData = dynamicData;
         Nodes = nodes;
      }

      public string Id { get; }

      public InverterSiteStaticData StaticData { get; }
      
      public List<InverterSiteDynamicData> DynamicData { get; }
      
      public List<IEnergyNode> Nodes { get; }
   }
}
