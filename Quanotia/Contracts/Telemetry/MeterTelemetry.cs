/*
 * Carries one meter's readings as mutable properties: last connection time, type and status codes,
 * per-channel measurement lists in several shapes, total phase and energy values, and raw
 * TelemetryFrame data. None of the lists is created here, so each one stays null until the caller
 * or a serializer assigns it.
 */
using Quanotia.Bands;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    public class MeterTelemetry
    {
        public DateTime LastConnectedTime { get; set; }
        public int MeterType { get; set; }
        public List<MeterChannelExtended> ChannelMeasurementsExtended { get; set; }
        public List<MeterChannelBasic> ChannelMeasurementsAverage { get; set; }
        public List<MeterChannelCurrentOnly> ChannelMeasurementsCurrent { get; set; }
        public MeterTotalPhase TotalPhase { get; set; }
        public List<MeterChannelEnergy> ChannelMeasurementsActiveEnergy { get; set; }
        public List<MeterChannelEnergy> ChannelMeasurementsReactiveEnergy { get; set; }
        public MeterChannelEnergy TotalActiveEnergy { get; set; }
        public MeterChannelEnergy TotalReactiveEnergy { get; set; }
        public List<TelemetryFrame> RawDataBands { get; set; }
        public int MeterStatus { get; set; }
    }

    public class MeterChannelBasic
    {
        public int ChannelId { get; set; }
        /// <summary>
        /// These values are nullable, so a channel can report some quantities and leave the others
        /// null instead of zero.
        /// </summary>
        public decimal? Voltage { get; set; }
        public decimal? Current { get; set; }
        public decimal? PowerFactor { get; set; }
        public decimal? Frequency { get; set; }
    }
}
