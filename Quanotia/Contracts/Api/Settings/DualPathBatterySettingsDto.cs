using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// Per-channel battery settings, with the battery channel and the allowed channel range.
    /// </summary>
    public class DualPathBatterySettingsDto : IEquatable<DualPathBatterySettingsDto>
    {
        /// <summary>
        /// The default channel range is 0 to 1.
        /// </summary>
        public DualPathBatterySettingsDto(List<BatterySettingsDto> dualPathBatterySettings, int? batteryChannel, int minBatteryChannel = 0, int maxBatteryChannel = 1)
        {
            DualPathBatterySettings = dualPathBatterySettings;
            BatteryChannel = batteryChannel;
            MinBatteryChannel = minBatteryChannel;
            MaxBatteryChannel = maxBatteryChannel;
        }

        public List<BatterySettingsDto> DualPathBatterySettings { get; set; }

        /// <summary>
        /// Cts channel specifies dualpath configuration here so that ross knows which to populate with 
        /// </summary>
        public int? BatteryChannel { get; set; }
        /// <summary>
        /// The lower limit of the battery channels. The lowest battery channel that can be set
        /// </summary>
        public int MinBatteryChannel { get; set; }
        /// <summary>
        /// The high limit of the battery channels. The largest battery channel that can be set
        /// </summary>
        public int MaxBatteryChannel { get; set; }

        public bool Equals(DualPathBatterySettingsDto other)
        {
            // The list is compared by reference, not by content. Two DTOs with equal but separate
            // lists are not equal.
            return DualPathBatterySettings == other?.DualPathBatterySettings
            && BatteryChannel == other?.BatteryChannel
            && MinBatteryChannel == other?.MinBatteryChannel
            && MaxBatteryChannel == other?.MaxBatteryChannel;
        }

        /// <summary>
        /// The hash combines the same four members that Equals compares, so equal instances give
        /// equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 998178728;
            hashCode = hashCode * -1521134295 + EqualityComparer<List<BatterySettingsDto>>.Default.GetHashCode(DualPathBatterySettings);
            hashCode = hashCode * -1521134295 + BatteryChannel.GetHashCode();
            hashCode = hashCode * -1521134295 + MinBatteryChannel.GetHashCode();
            hashCode = hashCode * -1521134295 + MaxBatteryChannel.GetHashCode();
            return hashCode;
        }
    }
}
