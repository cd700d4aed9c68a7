using System;
using Newtonsoft.Json;
using Quanotia.Contracts.Api;

namespace Quanotia.Mobile.Installer.Contracts
{
    /// <summary>
    /// Relevant data of the inverter
    /// </summary>
    public class InverterInfoDto
    {
        /// <summary>
        /// Raw model name returned by device
        /// Not be used for displaying. 
        /// </summary>
        public string ModelName { get; }

        /// <summary>
        /// Model name to be used for display
        /// </summary>
        public string ModelDisplayName { get; }

        /// <summary>
        /// Serial #
        /// </summary>
        public string SerialNumber { get; }

        /// <summary>
        /// Raw Firmware version
        /// </summary>
        public string Firmware { get; }

        /// <summary>
        /// Ross Version
        /// </summary> 
        public Version Ross { get; }

        /// <summary>
        /// Os Version
        /// </summary>
        public Version Os { get; }

        /// <summary>
        /// Firmware Version
        /// </summary>
        public Version FirmwareVersion { get; }

        /// <summary>
        /// Whether the inverter is running EMS firmware
        /// </summary>
        public bool IsEms { get; }

        /// <summary>
        /// Communication Module Information 
        /// </summary>
        public CommunicationModuleInfoDto CommunicationModuleInfo { get; }

        /// <summary>
        /// Meter Communications Information
        /// </summary>
        public MeterCommunicationInfoDto MeterCommunicationInfo { get; }

        /// <summary>
        /// Instantiate new <see cref="InverterInfoDto"/>
        /// </summary>
        public InverterInfoDto(string modelName, string modelDisplayName, string serialNumber, string firmware, Version ross, Version os, Version firmwareVersion, bool isEms, CommunicationModuleInfoDto communicationModuleInfo, MeterCommunicationInfoDto meterCommunicationInfo)
        {
            // ModelName stays raw; only the display name gets a fallback.
            ModelName = modelName;
            // Falls back to the raw model name when no display name is given, so ModelDisplayName
            // is null only if both are null.
            ModelDisplayName = modelDisplayName ?? modelName;
            SerialNumber = serialNumber;
            Firmware = firmware;
            Ross = ross;
            Os = os;
            FirmwareVersion = firmwareVersion;
            IsEms = isEms;
            CommunicationModuleInfo = communicationModuleInfo;
            MeterCommunicationInfo = meterCommunicationInfo;
        }
    }
}
