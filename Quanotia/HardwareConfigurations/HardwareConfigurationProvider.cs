/*
 * Looks up and identifies hardware settings in a dictionary keyed by configuration name, either
 * one passed to the constructor or, when none is given, SupportedHardwareConfigurations.Current.
 * GetHardwareSettingsFor serves callers that already hold a configuration name; the identify
 * methods match settings by type, model and firmware. The Try methods return Unknown where
 * IdentifyFamily throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.HardwareConfigurations
{
    public class HardwareConfigurationProvider : IHardwareConfigurationProvider
    {
        private readonly IReadOnlyDictionary<string, HardwareSettings> supportedTypes = null;

        public HardwareConfigurationProvider()
        {
        }

        public HardwareConfigurationProvider(IReadOnlyDictionary<string, HardwareSettings> supportedTypes)
        {
            this.supportedTypes = supportedTypes;
        }

        /// <summary>
        /// Read on every access, so an instance built with the parameterless constructor sees
        /// whatever SupportedHardwareConfigurations.Current returns at each call.
        /// </summary>
        private IReadOnlyDictionary<string, HardwareSettings> SupportedTypes
        {
            get
            {
                return this.supportedTypes ?? SupportedHardwareConfigurations.Current;
            }
        }

        /// <summary>
        /// A name missing from the dictionary throws InvalidOperationException instead of returning
        /// null.
        /// </summary>
        public HardwareSettings GetHardwareSettingsFor(string hardwareConfig)
        {
            if (this.SupportedTypes.TryGetValue(hardwareConfig, out var sh)) return sh;
            throw new InvalidOperationException("Unable to find hardware family for '" + hardwareConfig + "'");
        }

        /// <summary>
        /// Returns a deferred, possibly empty sequence and never throws when nothing matches.
        /// Filters stack: type always; firmware and rossBigVersion only when the model is known.
        /// With a known model, firmware 0 skips the inclusive
        /// MinFirmwareVersion..MaxFirmwareVersion check, while firmware 5 keeps only settings whose
        /// range contains 5.
        /// </summary>
        public IEnumerable<HardwareSettings> TryIdentifyDevice(HardwareType hardwareType, HardwareModel hardwareModel = HardwareModel.Unknown, ushort firmwareVersion = 0, ushort rossBigVersion = 0)
        {
            var matches = this.SupportedTypes.Values.Where(h => h.HardwareType == hardwareType);

            if (hardwareModel != HardwareModel.Unknown)
            {
                matches = matches.Where(h => h.SupportsHardwareModel(hardwareModel));
                if (firmwareVersion > 0) // when there is no firmware version, I guess assume it is ok
                {
                    matches = matches.Where(h => firmwareVersion >= h.MinFirmwareVersion && firmwareVersion <= h.MaxFirmwareVersion);
                }

                // A rossBigVersion of 6 narrows the result to the setting named ESGen2; any other
                // value adds no filter.
                if (rossBigVersion == 6)
                {
                    matches = matches.Where(h => h.ConfigurationName == "ESGen2");
                }
            }
            return matches;
        }

        public HardwareFamily TryIdentifyFamily(HardwareType hardwareType, HardwareModel hardwareModel)
        {
            var matches = this.SupportedTypes.Values.Where(h => h.HardwareType == hardwareType);

            if(hardwareModel == HardwareModel.Unknown)
            {
                return HardwareFamily.Unknown;
            }

            // FirstOrDefault takes the first supporting entry in dictionary value order, so when
            // several settings claim a model, that order decides which family is returned.
            var match = matches.FirstOrDefault(h => h.SupportsHardwareModel(hardwareModel));
            if (match == null) return HardwareFamily.Unknown;
            return match.HardwareFamily;
        }

        /// <summary>
        /// Same lookup as TryIdentifyFamily, except that an Unknown model or a failed match throws
        /// instead of returning Unknown.
        /// </summary>
        public HardwareFamily IdentifyFamily(HardwareType hardwareType, HardwareModel hardwareModel)
        {
            var matches = this.SupportedTypes.Values.Where(h => h.HardwareType == hardwareType);

            if (hardwareModel == HardwareModel.Unknown)
            {
                throw new ArgumentOutOfRangeException(nameof(hardwareModel), hardwareModel, "Unable to provide hardware family for Unknown model");
            }

            var match = matches.FirstOrDefault(h => h.SupportsHardwareModel(hardwareModel));
            if (match == null)
            {
                throw new InvalidOperationException($"Unable to provide hardware family for '{hardwareModel}/{hardwareType}'");
            }
            return match.HardwareFamily;
        }

        public HardwareFamily TryIdentifyFamily(HardwareModel hardwareModel)
        {
            if (hardwareModel == HardwareModel.Unknown)
            {
                return HardwareFamily.Unknown;
            }

            // Unlike the two-argument overload, this searches every entry regardless of
            // HardwareType.
            var matches = this.SupportedTypes.Values;

            var match = matches.FirstOrDefault(h => h.SupportsHardwareModel(hardwareModel));
            if (match == null) return HardwareFamily.Unknown;
            return match.HardwareFamily;
        }

    }
}
