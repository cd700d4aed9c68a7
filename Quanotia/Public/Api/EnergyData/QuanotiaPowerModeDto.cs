/*
 * Pairs an optional inverter mode with an optional power in watts. Both are fixed once built, and
 * either may be null.
 */
using Quanotia.Public.Api.Schedule;
using Quanotia.Public.Metadata;

namespace Quanotia.Public.Api.EnergyData
{
   public class QuanotiaPowerModeDto
   {
      public QuanotiaPowerModeDto(InverterModeValuePublic? inverterMode,
         int? powerW)
      {
         InverterMode = inverterMode;
         PowerW = powerW;
      }

      public InverterModeValuePublic? InverterMode { get; }
      public int? PowerW { get; }
   }
}
