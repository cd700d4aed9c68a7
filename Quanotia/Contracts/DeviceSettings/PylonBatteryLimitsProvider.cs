/*
 * Gives a fixed minimum SoC of 10 for both on-grid and off-grid operation.
 */
namespace Quanotia.Contracts.DeviceSettings
{
	public class PylonBatteryLimitsProvider : IBatteryLimitsProvider
	{
		public decimal MinSocOnGrid => 10m;

		public decimal MinSocOffGrid => 10m;
	}
}
