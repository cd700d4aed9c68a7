/*
 * Desired inverter mode plus a watt argument; both are nullable, so either may be absent.
 */
namespace Quanotia.Public.Api.Schedule
{
    public class QuanotiaPowerModeDto
    {
        public QuanotiaPowerModeDto(InverterModeValuePublic? inverterMode, int? argumentInWatts)
        {
            InverterMode = inverterMode;
            ArgumentInWatts = argumentInWatts;
        }

        public InverterModeValuePublic? InverterMode { get; }
        public int? ArgumentInWatts { get; }
    }
}
