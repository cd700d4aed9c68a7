/*
 * Returns the same fixed minimum SoC of 10 whether on grid or off grid.
 */
namespace Quanotia.Contracts.DeviceSettings
{
	public class NoneBatteryLimitsProvider : IBatteryLimitsProvider
	{
		public decimal MinSocOnGrid => 10m;

		public decimal MinSocOffGrid => 10m;
	}
}
