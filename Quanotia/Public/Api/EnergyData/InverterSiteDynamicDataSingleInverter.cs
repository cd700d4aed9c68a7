/*
 * Identifies one inverter of a site by serial number and holds its power mode. The copy
 * constructor reuses the same QuanotiaPowerModeDto instance rather than duplicating it.
 */
namespace Quanotia.Public.Api.EnergyData
{
   public class InverterSiteDynamicDataSingleInverter
   {
      public InverterSiteDynamicDataSingleInverter(string serialNumber, QuanotiaPowerModeDto powerMode)
      {
         SerialNumber = serialNumber;
         PowerMode = powerMode;
      }

      public InverterSiteDynamicDataSingleInverter(InverterSiteDynamicDataSingleInverter b) : this(b.SerialNumber, b.PowerMode) { }
        
      public string SerialNumber { get; set; }
      public QuanotiaPowerModeDto PowerMode { get; set; }
   }
}
