/*
 * Adds an inverter serial number to a site reading. All other values come from an existing
 * InverterSiteDynamicData through its copy constructor, which shares its lists. From only forwards
 * to the constructor.
 */
namespace Quanotia.Public.Api.EnergyData
{
   public class InverterSiteDynamicDataSite : InverterSiteDynamicData
   {
      public InverterSiteDynamicDataSite(
         string siteId,
         string serialNumber,
         InverterSiteDynamicData d) : base(d)
      {
         SerialNumber = serialNumber;
      }

      public string SerialNumber { get; private set; }

      public static InverterSiteDynamicDataSite From(string siteId, string serialNumber, InverterSiteDynamicData d)
      {
         return new InverterSiteDynamicDataSite(siteId, serialNumber, d);
      }
   }
}
