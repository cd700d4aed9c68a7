/*
 * Names a remote connection type. CustomerChoice is computed rather than stored, and it always
 * returns true.
 */
namespace Quanotia.Public.Api.EnergyData
{
   public class RemoteAccessConnection
   {
      public RemoteAccessConnection(string type)
      {
         Type = type;
      }

      public string Type { get; }
      public bool CustomerChoice => true;
   }
}
