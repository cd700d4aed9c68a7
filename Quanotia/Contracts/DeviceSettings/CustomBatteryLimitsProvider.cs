/*
 * Supplies a fixed minimum SoC of 10 for both on-grid and off-grid use.
 */
namespace Quanotia.Contracts.DeviceSettings
{
	public class CustomBatteryLimitsProvider : IBatteryLimitsProvider
	{
		public decimal MinSocOnGrid => 10m;

		public decimal MinSocOffGrid => 10m;
	}
}
