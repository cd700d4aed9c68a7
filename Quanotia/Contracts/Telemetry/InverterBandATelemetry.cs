/*
 * Describes an inverter's identity and firmware: serial number, model, nominal PV voltage and
 * manufacturer info. It also holds the ARM and DSP firmware versions, each with its own
 * UpdateResult, and a numeric firmware version beside a string one. MemberSerialization.OptOut
 * writes every public property to JSON. Apart from SerialNumber, which has a private setter, the
 * properties are get-only. Json.NET therefore fills them by matching JSON names to constructor
 * parameters.
 */
using Newtonsoft.Json;
using NodaTime;

namespace Quanotia.Contracts.Telemetry
{
    [JsonObject(MemberSerialization.OptOut)]
    public class InverterBandATelemetry : ITelemetryBand
    {
        public InverterBandATelemetry(string serialNumber, string nominalVpv, string firmwareVersionString, string modelName,
            string dSPFirmwareVersion, string aRMFirmwareVersion,
            string manufacturerInfo, ushort firmwareVersion, UpdateResult armUpdateResult,
            UpdateResult dspUpdateResult)
        {
            SerialNumber = serialNumber;
            NominalVpv = nominalVpv;
            FirmwareVersionString = firmwareVersionString;
            ModelName = modelName;
            DSPFirmwareVersion = dSPFirmwareVersion;
            ARMFirmwareVersion = aRMFirmwareVersion;
            ManufacturerInfo = manufacturerInfo;
            FirmwareVersion = firmwareVersion;
            ArmUpdateResult = armUpdateResult;
            DspUpdateResult = dspUpdateResult;
        }

        public string SerialNumber { get; private set; }
        public string NominalVpv { get; }
        public string FirmwareVersionString { get; }
        public string ModelName { get; }

        public string DSPFirmwareVersion { get; }

        public string ARMFirmwareVersion { get; }

        public string ManufacturerInfo { get; }

        public ushort FirmwareVersion { get; }

        public UpdateResult ArmUpdateResult { get; } 

        public UpdateResult DspUpdateResult { get; }
    }
}
