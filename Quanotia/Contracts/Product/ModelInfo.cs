/*
 * Identifies an inverter by hardware model, ARM firmware version and Ross major version.
 * Constructors take either raw strings or values that are already parsed. Firmware strings go
 * through ExtractArmVersion and Ross version strings through ExtractRossMajorVersion. Constructors
 * that are given no Ross version set it to 0. Static presets supply fixed model and version pairs
 * as conservative defaults and for tests.
 */
using System;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.Api.Metadata;
using Quanotia.Extensions;
using Quanotia.HardwareConfigurations;

namespace Quanotia.Contracts.Product
{
    public class ModelInfo
    {
        /// <summary>
        /// Only this constructor rejects null strings. The others pass the firmware string straight
        /// to ExtractArmVersion.
        /// </summary>
        public ModelInfo(string inverterModelString, string firmwareString)
        {
            if (inverterModelString == null)
            {
                throw new ArgumentNullException(nameof(inverterModelString));
            }

            if (firmwareString == null)
            {
                throw new ArgumentNullException(nameof(firmwareString));
            }

            HardwareModel = HardwareModelHelpers.ParseModelName(inverterModelString);
            ArmVersion = ExtractArmVersion(firmwareString);
            RossMajorVersion = 0;
        }

        public ModelInfo(HardwareModel hardwareModel, string firmwareString)
        {
            HardwareModel = hardwareModel;
            ArmVersion = ExtractArmVersion(firmwareString);
            RossMajorVersion = 0;
        }

        public ModelInfo(HardwareModel hardwareModel, ushort armVersion)
        {
            HardwareModel = hardwareModel;
            ArmVersion = armVersion;
            RossMajorVersion = 0;
        }

        public ModelInfo(HardwareModel hardwareModel, string firmwareString, string rossVersion)
        {
            HardwareModel = hardwareModel;
            ArmVersion = ExtractArmVersion(firmwareString);
            RossMajorVersion = ExtractRossMajorVersion(rossVersion);
        }

        public ModelInfo(HardwareModel hardwareModel, string firmwareString, ushort rossMajorVersion)
        {
            HardwareModel = hardwareModel;
            ArmVersion = ExtractArmVersion(firmwareString);
            RossMajorVersion = rossMajorVersion;
        }

        /// <summary>
        /// MostConservative and MostConservativeSH4600 build identical values. Each read creates a
        /// new instance.
        /// </summary>
        public static ModelInfo MostConservative => new ModelInfo(HardwareModel.SH4600, 1);
        public static ModelInfo MostConservativeSH4600 => new ModelInfo(HardwareModel.SH4600, 1);
        public static ModelInfo SH4600v2 => new ModelInfo(HardwareModel.SH4600, 7);
        public static ModelInfo MostConservativeSH5000 => new ModelInfo(HardwareModel.SH5000, 1);

        public HardwareModel HardwareModel { get; }
        public ushort ArmVersion { get; }
        public ushort RossMajorVersion { get; }
        /// <summary>
        /// Reads the ModelAttribute on the model, then the SettingsTypeAttribute on its
        /// SettingsType. If either attribute is missing the chain yields null and an exception is
        /// thrown, so it does not quietly default to false.
        /// </summary>
        public bool IsSettingsV2 => HardwareModel.GetAttributeOrNull<ModelAttribute>()?.SettingsType.GetAttributeOrNull<SettingsTypeAttribute>()?.IsSettingsV2 ?? throw new Exception($"SettingsType missing for {HardwareModel}");

        /// <summary>
        /// For example, SH4600 with ARM version 7 gives "SH4600@ARM7".
        /// </summary>
        public string ForLogs() => $"{HardwareModel}@ARM{ArmVersion}";

        /// <summary>
        /// This and ForGroupCodeOnly have identical bodies. Both parse the model and ARM version
        /// through the ushort constructor, so the Ross major version is 0.
        /// </summary>
        public static ModelInfo ForBatteryEnergyUtilityOnly(string inverterModelString, string firmwareString) => new ModelInfo(
            HardwareModelHelpers.ParseModelName(inverterModelString), // We explicitly only want to support BEU for these models
            ExtractArmVersion(firmwareString));

        public static ModelInfo ForGroupCodeOnly(string inverterModelString, string firmwareString) => new ModelInfo(
            HardwareModelHelpers.ParseModelName(inverterModelString), // We explicitly only want to support Group Code for these models
            ExtractArmVersion(firmwareString));

        /// <summary>
        /// Unknown maps to the SH5000 preset. Any other model not listed gets ARM version 0, which
        /// is below the presets' 1.
        /// </summary>
        public static ModelInfo FromHadwareModelForTesting(HardwareModel model)
        {
            switch (model)
            {
                case HardwareModel.SH4600:
                    return MostConservativeSH4600;
                case HardwareModel.SH5000:
                    return MostConservativeSH5000;
                case HardwareModel.Unknown:
                    return MostConservativeSH5000;
                default:
                    return new ModelInfo(model, 0);
            }
        }

        public static ushort ExtractArmVersion(string firmwareVersion)
        {
            return ArmAndDspVersions.GetOrZeros(firmwareVersion).ArmVersion;
        }

        /// <summary>
        /// Keeps only the text before the first dot. "3.12.1" gives 3. A null value becomes "0" and
        /// gives 0. "abc.1", "" and "70000" (above the ushort range) all fail TryParse and also
        /// give 0.
        /// </summary>
        public static ushort ExtractRossMajorVersion(string rossVersion)
        {
            string[] rossVersionAsSlices = rossVersion?.Split('.') ?? new[] { "0" };//Initialise as 0 if there is no Ross version
            if (!ushort.TryParse(rossVersionAsSlices?[0], out ushort majorVersion))
            {
                majorVersion = 0;
            }
            return majorVersion;
        }
    }
}
