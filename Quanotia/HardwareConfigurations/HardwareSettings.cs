using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.HardwareConfigurations
{
    public class HardwareSettings : IEquatable<HardwareSettings>
    {
        /// <summary>
        /// Delegates to the full constructor with null for both the default capabilities and the
        /// per-model table, so GetCapabilities returns null for every model on an instance built
        /// this way.
        /// </summary>
        public HardwareSettings(string configName, HardwareType hardwareType, HardwareFamily hardwareFamily, HardwareModel[] hardwareModels, bool supportedByRoss, ushort minFirmwareVersion, ushort maxFirmwareVersion, byte baseAddress, string sourceIdentifier) : this(configName, hardwareType, hardwareFamily, hardwareModels, supportedByRoss, minFirmwareVersion, maxFirmwareVersion, baseAddress, sourceIdentifier, null, null)
        {

        }
        public HardwareSettings(string configName, HardwareType hardwareType, HardwareFamily hardwareFamily, HardwareModel[] hardwareModels, bool supportedByRoss, ushort minFirmwareVersion, ushort maxFirmwareVersion, byte baseAddress, string sourceIdentifier, HardwareCapability capabilities, Dictionary<HardwareModel, HardwareCapability> modelCapabilities)
        {
            ConfigurationName = configName;
            HardwareType = hardwareType;
            HardwareFamily = hardwareFamily;
            // ToList copies the array into a new list, so later writes to the caller's array do
            // not change SupportedModels; a null array leaves SupportedModels null.
            SupportedModels = hardwareModels?.ToList();
            SupportedByRoss = supportedByRoss;
            MinFirmwareVersion = minFirmwareVersion;
            MaxFirmwareVersion = maxFirmwareVersion;
            DeviceBaseAddress = baseAddress;
            SourceIdentifier = sourceIdentifier;
            DefaultCapabilities = capabilities;
            ModelCapabilities = modelCapabilities;
        }

        public string ConfigurationName { get; }
        public HardwareType HardwareType { get; }
        public HardwareFamily HardwareFamily { get; }
        public List<HardwareModel> SupportedModels { get; }
        public bool SupportedByRoss { get; }
        public ushort MinFirmwareVersion { get; }
        public ushort MaxFirmwareVersion { get; }
        public byte DeviceBaseAddress { get; }
        public string SourceIdentifier { get; }
        /// <summary>
        /// Per-model overrides consulted first by GetCapabilities; may be null, in which case every
        /// lookup falls through to DefaultCapabilities.
        /// </summary>
        private Dictionary<HardwareModel, HardwareCapability> ModelCapabilities { get; }
        private HardwareCapability DefaultCapabilities { get; }

        /// <summary>
        /// This functions as an identification of a unique DeviceType
        /// Comparison is not against Capabilities
        /// </summary>
        public static bool operator ==(HardwareSettings left, HardwareSettings right)
        {
            // EqualityComparer handles nulls itself: two nulls are equal, one null is unequal, and
            // only two non-null instances reach Equals(HardwareSettings).
            return EqualityComparer<HardwareSettings>.Default.Equals(left, right);
        }

        public static bool operator !=(HardwareSettings left, HardwareSettings right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // The as-cast yields null for objects of any other type, so they compare unequal
            // instead of throwing.
            return Equals(obj as HardwareSettings);
        }

        public bool Equals(HardwareSettings other)
        {
            // The other != null test goes through the overloaded operator, which resolves the null
            // case inside EqualityComparer without calling back into this method. SupportedByRoss,
            // DefaultCapabilities and ModelCapabilities take no part, so two instances differing
            // only in those are equal. The model lists must match element by element in order, or
            // both be null; a null list never equals an empty one.
            return other != null &&
                   ConfigurationName == other.ConfigurationName &&
                   HardwareType == other.HardwareType &&
                   HardwareFamily == other.HardwareFamily &&
                   (SupportedModels == other.SupportedModels || (SupportedModels != null && other.SupportedModels != null && SupportedModels.SequenceEqual(other.SupportedModels))) &&
                   MinFirmwareVersion == other.MinFirmwareVersion &&
                   MaxFirmwareVersion == other.MaxFirmwareVersion &&
                   DeviceBaseAddress == other.DeviceBaseAddress &&
                   SourceIdentifier == other.SourceIdentifier;
        }

        public override int GetHashCode()
        {
            var hashCode = -136614839;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ConfigurationName);
            hashCode = hashCode * -1521134295 + HardwareType.GetHashCode();
            hashCode = hashCode * -1521134295 + HardwareFamily.GetHashCode();
            // Order-sensitive fold that mirrors SequenceEqual: an empty list hashes to 17, a list
            // [a] to 17*31 + a's hash, and a null list to 0. Like Equals, the hash leaves out
            // SupportedByRoss and both capability members, so equal instances always hash alike.
            hashCode = hashCode * -1521134295 + (SupportedModels == null ? 0 : SupportedModels.Aggregate(17, (h, m) => h * 31 + m.GetHashCode()));
            hashCode = hashCode * -1521134295 + MinFirmwareVersion.GetHashCode();
            hashCode = hashCode * -1521134295 + MaxFirmwareVersion.GetHashCode();
            hashCode = hashCode * -1521134295 + DeviceBaseAddress.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SourceIdentifier);
            return hashCode;
        }

        /// <summary>
        /// Check if the configuration supports the given hardware model
        /// </summary>
        public bool SupportsHardwareModel(HardwareModel hardwareModel)
        {
            return SupportedModels.Contains(hardwareModel);
        }

        /// <summary>
        /// With string input, try to resolve the HardwareCapabilities of this model - if none resolved, return the Default
        /// </summary>
        public HardwareCapability GetCapabilities(string hardwareModel)
        {
            // The name is turned into a HardwareModel by HardwareModelHelpers.ParseModelName, and
            // the result takes the same lookup path as the enum overload.
            return GetCapabilities(HardwareModelHelpers.ParseModelName(hardwareModel));
        }

        /// <summary>
        /// With HardwareModel input, try to resolve the HardwareCapabilities of this model - if none resolved, return the Default
        /// </summary>
        public HardwareCapability GetCapabilities(HardwareModel hardwareModel)
        {
            // A model with an entry in ModelCapabilities returns that entry; a model with no
            // entry, or a null table, falls through to DefaultCapabilities.
            if (ModelCapabilities != null && ModelCapabilities.TryGetValue(hardwareModel, out HardwareCapability behaviour))
            {
                return behaviour;
            }

            return DefaultCapabilities;
        }
    }
}
