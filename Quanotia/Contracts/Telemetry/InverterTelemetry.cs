/*
 * Gathers what is reported for one inverter, identified by InverterSN: identity strings, PMCat,
 * PVVFault, aggregates, and band data in several alternative shapes. Each constructor fills a
 * different subset, and every property it does not take stays null, so readers must check which
 * shape an instance carries. The typed and raw banded objects come only from the second
 * constructor, while TelemetryFrame lists come from the other three. DataBands and PowerModeTarget
 * also have public setters.
 */
using Newtonsoft.Json;
using Quanotia.Bands;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    public class InverterTelemetry
    {
        /// <summary>
        /// Json.NET uses this constructor when reading, then assigns the [JsonProperty] properties
        /// through their setters.
        /// </summary>
        public InverterTelemetry()
        {
        }

        /// <summary>
        /// Fills the identity strings and the raw frame list only. PMCat, PVVFault, Aggregate and
        /// all the banded properties stay null.
        /// </summary>
        public InverterTelemetry(string inverterSN, string modelName, string firmwareVersion, string hardwareConfig, string inverterCommsStatus, List<TelemetryFrame> rawDataBands)
        {
            InverterSN = inverterSN;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            HardwareConfig = hardwareConfig;
            InverterCommsStatus = inverterCommsStatus;
            RawDataBands = rawDataBands;
        }

        /// <summary>
        /// Only this constructor fills Bands and RawBands. The identity strings and RawDataBands
        /// stay null, and the aggregates argument is stored in Aggregate.
        /// </summary>
        public InverterTelemetry(string inverterSN, uint? pMCat, PVVFaultTelemetry pVVFault, InverterBandsTelemetry bands, InverterRawBandsTelemetry rawBands, InverterAggregatesTelemetry aggregates)
        {
            InverterSN = inverterSN;
            PMCat = pMCat;
            PVVFault = pVVFault;
            Bands = bands;
            RawBands = rawBands;
            Aggregate = aggregates;
        }

        /// <summary>
        /// The bands parameter is a TelemetryFrame list, and it is stored in RawDataBands, not in
        /// Bands.
        /// </summary>
        public InverterTelemetry(string inverterSN, string modelName, string firmwareVersion, string hardwareConfig, string inverterCommsStatus, uint? pMCat, PVVFaultTelemetry pVVFault, List<TelemetryFrame> bands, InverterAggregatesTelemetry aggregates)
        {
            InverterSN = inverterSN;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            HardwareConfig = hardwareConfig;
            InverterCommsStatus = inverterCommsStatus;
            PMCat = pMCat;
            PVVFault = pVVFault;
            RawDataBands = bands;
            Aggregate = aggregates;
        }

        /// <summary>
        /// Does the same as the previous constructor, and also sets ExtraBands and PowerModeTarget.
        /// </summary>
        public InverterTelemetry(string inverterSN, string modelName, string firmwareVersion, string hardwareConfig, string inverterCommsStatus, uint? pMCat, PVVFaultTelemetry pVVFault, List<TelemetryFrame> bands, InverterAggregatesTelemetry aggregates, List<TelemetryFrame> extraBands, PowerModeTarget powerModeTarget)
        {
            InverterSN = inverterSN;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            HardwareConfig = hardwareConfig;
            InverterCommsStatus = inverterCommsStatus;
            PMCat = pMCat;
            PVVFault = pVVFault;
            RawDataBands = bands;
            Aggregate = aggregates;
            ExtraBands = extraBands;
            PowerModeTarget = powerModeTarget;
        }

        [JsonProperty]
        public string InverterSN { get; private set; }

        [JsonProperty]
        public string ModelName { get; private set; }

        [JsonProperty]
        public string FirmwareVersion { get; private set; }

        [JsonProperty]
        public string HardwareConfig { get; private set; }

        [JsonProperty]
        public string InverterCommsStatus { get; private set; }

        [JsonProperty]
        public uint? PMCat { get; private set; }

        [JsonProperty]
        public PVVFaultTelemetry PVVFault { get; private set; }

        [JsonProperty]
        public InverterAggregatesTelemetry Aggregate { get; private set; }


        [JsonProperty]
        public InverterBandsTelemetry Bands { get; private set; }

        [JsonProperty]
        public InverterRawBandsTelemetry RawBands { get; private set; }

        [JsonProperty]
        public List<TelemetryFrame> RawDataBands { get; private set; }

        [JsonProperty]
        public List<TelemetryFrame> ExtraBands { get; private set; }

        /// <summary>
        /// No constructor assigns this list. It is null until code sets it after construction or
        /// Json.NET reads it from JSON.
        /// </summary>
        [JsonProperty]
        public List<IDataFrame<DataBackedBand>> DataBands { get; set; }

        [JsonProperty]
        public PowerModeTarget PowerModeTarget { get; set; }
    }
}
