/*
 * Describes a requested battery firmware action: a force flag, a token, three firmware strings and
 * a pack index. All six values are set once in the constructor and cannot be changed from outside
 * the class. Equality and hashing cover all six values, so equal requests hash alike.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
	public class BatteryFirmwareDesiredSettings :
		IEquatable<BatteryFirmwareDesiredSettings>
	{
		/// <summary>
		/// Stores the arguments without checking them, so any of them may be null.
		/// </summary>
		public BatteryFirmwareDesiredSettings(bool? force, string token,
			string pylonHVCmu, string pylonHVBmu, string pylonLVFw, byte? packIndex)
		{
			Force = force;
			Token = token;
			PylonHVCmu = pylonHVCmu;
			PylonHVBmu = pylonHVBmu;
			PylonLVFw = pylonLVFw;
			PackIndex = packIndex;
		}

		/// <summary>
		/// The private setters keep instances unchanged after construction, so their hash stays
		/// stable while they are used as keys.
		/// </summary>
		public bool? Force { get; private set; }
		public string Token { get; private set; }
		public string PylonHVCmu { get; private set; }
		public string PylonHVBmu { get; private set; }
		public string PylonLVFw { get; private set; }
		public byte? PackIndex { get; private set; }

		public override bool Equals(object obj)
		{
			return this.Equals(obj as BatteryFirmwareDesiredSettings);
		}

		/// <summary>
		/// String == compares ordinally and is case-sensitive, so versions differing only in letter
		/// case are unequal. Two null strings count as equal.
		/// </summary>
		public bool Equals(BatteryFirmwareDesiredSettings other)
		{
			return other != null &&
			       Force == other.Force &&
			       Token == other.Token &&
			       PylonHVCmu == other.PylonHVCmu &&
			       PylonHVBmu == other.PylonHVBmu &&
			       PylonLVFw == other.PylonLVFw &&
			       PackIndex == other.PackIndex;
		}

		/// <summary>
		/// EqualityComparer.Default returns 0 for a null string or byte, which keeps this
		/// consistent with Equals, where two nulls match.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = 1856145749;
			hashCode = hashCode * -1521134295 + Force.GetHashCode();
			hashCode = hashCode * -1521134295 +
			           EqualityComparer<string>.Default.GetHashCode(Token);
			hashCode = hashCode * -1521134295 +
			           EqualityComparer<string>.Default.GetHashCode(PylonHVCmu);
			hashCode = hashCode * -1521134295 +
			           EqualityComparer<string>.Default.GetHashCode(PylonHVBmu);
			hashCode = hashCode * -1521134295 +
			           EqualityComparer<string>.Default.GetHashCode(PylonLVFw);
			hashCode = hashCode * -1521134295 +
			           EqualityComparer<byte?>.Default.GetHashCode(PackIndex);
			return hashCode;
		}
	}
}
