/*
 * Identifies an inverter by serial number, model name, firmware version, software version and
 * hardware configuration; InverterIdCardWithDisplay adds a display name for the model. Each class
 * accepts the software version as a RossVersion, a System.Version or a string, and converts the
 * latter two with the RossVersion constructor. The display subclass routes its two converting
 * constructors into its RossVersion one. GetModelInfo builds a ModelInfo from model name and
 * firmware version when both are present.
 */
using Quanotia.Utils;
using System;
using Quanotia.Contracts.Product;

namespace Quanotia.Contracts.ViewModels
{
    public class InverterIdCardWithDisplay : InverterIdentityCard
    {
        public InverterIdCardWithDisplay(
            string serialNumber,
            string modelName,
            string modelDisplayName,
            string firmwareVersion,
            RossVersion softwareVersion,
            string hardwareConfig)
            : base(serialNumber, modelName, firmwareVersion, softwareVersion, hardwareConfig)
        {
            ModelDisplayName = modelDisplayName;
        }

        /// <summary>
        /// Wraps the Version in a RossVersion and chains to the RossVersion overload, so the base
        /// is always reached through its RossVersion constructor.
        /// </summary>
        public InverterIdCardWithDisplay(
            string serialNumber,
            string modelName,
            string modelDisplayName,
            string firmwareVersion,
            Version softwareVersion,
            string hardwareConfig)
            : this(serialNumber,
                    modelName,
                    modelDisplayName,
                    firmwareVersion,
                    new RossVersion(softwareVersion),
                    hardwareConfig)
        {

        }

        /// <summary>
        /// Same as the Version overload, but the RossVersion is built from the string.
        /// </summary>
        public InverterIdCardWithDisplay(
            string serialNumber,
            string modelName,
            string modelDisplayName,
            string firmwareVersion,
            string softwareVersion,
            string hardwareConfig)
            : this(serialNumber,
                    modelName,
                    modelDisplayName,
                    firmwareVersion,
                    new RossVersion(softwareVersion),
                    hardwareConfig)
        {

        }

        public string ModelDisplayName { get; }
    }

    public class InverterIdentityCard
    {
        public InverterIdentityCard(string serialNumber, string modelName, string firmwareVersion, RossVersion softwareVersion, string hardwareConfig)
        {
            SerialNumber = serialNumber;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            SoftwareVersion = softwareVersion;
            HardwareConfig = hardwareConfig;
        }

        /// <summary>
        /// Stores the converted RossVersion, so SoftwareVersion has the same type whichever
        /// overload was used.
        /// </summary>
        public InverterIdentityCard(string serialNumber, string modelName, string firmwareVersion, Version softwareVersion, string hardwareConfig)
        {
            SerialNumber = serialNumber;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            SoftwareVersion = new RossVersion(softwareVersion);
            HardwareConfig = hardwareConfig;
        }

        public InverterIdentityCard(string serialNumber, string modelName, string firmwareVersion, string softwareVersion, string hardwareConfig)
        {
            SerialNumber = serialNumber;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            SoftwareVersion = new RossVersion(softwareVersion);
            HardwareConfig = hardwareConfig;
        }

        public string SerialNumber { get; }
        public string ModelName { get; }
        public string FirmwareVersion { get; }
        public RossVersion SoftwareVersion { get; }
        public string HardwareConfig { get; }

        /// <summary>
        /// Returns null if either part is null; an empty string still counts as present. Example:
        /// ModelName set and FirmwareVersion null gives null.
        /// </summary>
        public ModelInfo GetModelInfo() =>
            FirmwareVersion != null && ModelName != null
                ? new ModelInfo(ModelName, FirmwareVersion)
                : null;
    }
}
