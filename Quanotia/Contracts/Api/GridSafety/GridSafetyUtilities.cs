/*
 * Decides whether a device can take grid safety profiles, returning RossVersionIncompatible,
 * FirmwareVersionIncompatible or Compatible. Both methods check the software version first and
 * only then resolve the hardware. They parse the model name, take the ARM version from the
 * firmware string, and ask HardwareConfigurationProvider for the first matching inverter, whose
 * capabilities decide the result. CheckForCompatibility tests the 2015 profile capability, and the
 * other method tests the 2020 one.
 */
using System;
using System.Linq;
using Quanotia.Bands.Inverter;
using Quanotia.HardwareConfigurations;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.GridSafety
{
    public static class GridSafetyUtilities
    {
        /// <summary>
        /// Checks that the Ross version is at least R2.7 and that the firmware version supports grid profiles.
        /// </summary>
        public static GridSafeyProfileCompatiblity CheckForCompatibility(Version rossVersion, string goodweFirmwareVersionStr, string modelName)
        {
            // A null version, or any version below 2.7, fails. For example, 2.6 fails, while 2.7
            // and 2.7.1 pass.
            var as477722020RossMinimumVersion = new Version(2,7);

            if (rossVersion == null || rossVersion < as477722020RossMinimumVersion)
            {
                return GridSafeyProfileCompatiblity.RossVersionIncompatible;
            }

            var model = HardwareModelHelpers.ParseModelName(modelName);
            var hardwareVersion = new HardwareConfigurationProvider().TryIdentifyDevice(HardwareType.Inverter, model,
                ArmAndDspVersions.GetOrThrow(goodweFirmwareVersionStr).ArmVersion, 0).FirstOrDefault();

            if (!hardwareVersion.GetCapabilities(model).SupportsAS477722015GridProfiles)
            {
                return GridSafeyProfileCompatiblity.FirmwareVersionIncompatible;
            }

            return GridSafeyProfileCompatiblity.Compatible;
        }

        public static GridSafeyProfileCompatiblity CheckForAS477722020GridSafeyProfileCompatibility(RossVersion softwareVersion, string firmwareVersionStr, string modelName)
        {
            if (softwareVersion == null)
            {
                return GridSafeyProfileCompatiblity.RossVersionIncompatible;
            }

            // EMS devices are reported compatible before any version, model or firmware check
            // runs.
            if (softwareVersion.IsEmsAny)
            {
                return GridSafeyProfileCompatiblity.Compatible;
            }

            if (!softwareVersion.RossSupportsAS477722020GridSafteyProfile)
            {
                return GridSafeyProfileCompatiblity.RossVersionIncompatible;
            }

            // Without a model name no hardware can be identified, which is reported as a firmware
            // incompatibility.
            if (string.IsNullOrEmpty(modelName))
            {
                return GridSafeyProfileCompatiblity.FirmwareVersionIncompatible;
            }

            var model = HardwareModelHelpers.ParseModelName(modelName);
            // An empty firmware string is looked up as ARM version 0 instead of being parsed.
            var armversion = string.IsNullOrEmpty(firmwareVersionStr) ? 0:ArmAndDspVersions.GetOrThrow(firmwareVersionStr).ArmVersion;
            var hardwareVersion = new HardwareConfigurationProvider().TryIdentifyDevice(HardwareType.Inverter, model,
                (ushort)armversion, 0).FirstOrDefault();

            if (!hardwareVersion.GetCapabilities(model).SupportsAS477722020GridProfiles)
            {
                return GridSafeyProfileCompatiblity.FirmwareVersionIncompatible;
            }

            return GridSafeyProfileCompatiblity.Compatible;
        }
    }
}
