/*
 * Records the firmware strings a battery reports for two components and compares them with a
 * desired request. Equality and hashing follow the same pattern as the desired-settings class, but
 * cover only these two strings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
	public class BatteryFirmwareReportedSettings :
		IEquatable<BatteryFirmwareReportedSettings>
	{
		/// <summary>
		/// Either argument may be null, for example when a component reports no version.
		/// </summary>
		public BatteryFirmwareReportedSettings(string pylonHVCmu, string pylonHVBmu)
		{
			PylonHVCmu = pylonHVCmu;
			PylonHVBmu = pylonHVBmu;
		}

		public string PylonHVCmu { get; private set; }
		public string PylonHVBmu { get; private set; }

		public override bool Equals(object obj)
		{
			return this.Equals(obj as BatteryFirmwareReportedSettings);
		}

		public bool Equals(BatteryFirmwareReportedSettings other)
		{
			return other != null &&
			       PylonHVCmu == other.PylonHVCmu &&
			       PylonHVBmu == other.PylonHVBmu;
		}

		public override int GetHashCode()
		{
			var hashCode = -314579617;
			hashCode = hashCode * -1521134295 +
			           EqualityComparer<string>.Default.GetHashCode(PylonHVCmu);
			hashCode = hashCode * -1521134295 +
			           EqualityComparer<string>.Default.GetHashCode(PylonHVBmu);
			return hashCode;
		}

		/// <summary>
		/// Either argument may be null. The ?. operator then passes null for that side rather than
		/// throwing. Only PylonHVBmu and PylonHVCmu are handed to ConfigurationDifference.Add, in
		/// that order. The other desired values, including PylonLVFw, Force, Token and PackIndex,
		/// take no part in the comparison.
		/// </summary>
		internal static IEnumerable<ConfigurationDifference> GetDifferences(
			BatteryFirmwareReportedSettings reported,
			BatteryFirmwareDesiredSettings desired)
		{
			var differences = new List<ConfigurationDifference>();
			ConfigurationDifference.Add(differences, "PylonHVBmu", desired?.PylonHVBmu, reported?.PylonHVBmu);
			ConfigurationDifference.Add(differences, "PylonHVCmu", desired?.PylonHVCmu, reported?.PylonHVCmu);

			// The returned list holds only what the two Add calls appended.
			return differences;
		}
	}
}
