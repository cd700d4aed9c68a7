/*
 * Builds a combined token string and a reported-settings copy from desired battery firmware
 * settings, returning null when the settings are null.
 */
using Newtonsoft.Json;
using NodaTime;

namespace Quanotia.Contracts.DeviceSettings
{
	public static class BatteryFirwmareDesiredSettingsExtensions
	{
		public static string GetCompleteTokenString(this BatteryFirmwareDesiredSettings settings)
		{
			if (settings == null)
				return null;

			// The order is CMU, then BMU, then the token, with one dot between each.
			return $"{settings.PylonHVCmu}.{settings.PylonHVBmu}.{settings.Token}";
		}

		public static BatteryFirmwareReportedSettings TranslateToReported(this BatteryFirmwareDesiredSettings settings)
		{
			if (settings == null)
				return null;

			// Only the two version fields are copied, so the token is not carried over.
			return new BatteryFirmwareReportedSettings(
				settings.PylonHVCmu,
				settings.PylonHVBmu
				);
		}
	}
}
