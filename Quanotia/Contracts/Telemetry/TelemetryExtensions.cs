/*
 * Extension methods that move telemetry bands between live data frames and their serialized form
 * and rebuild them on a device telemetry record. AsTelemetry encodes each frame as its band type
 * name, UTC timestamp and base64 data; RehydrateFrame and RehydrateFrameFor turn those back into
 * frames, using a start instant derived from the OuijaBoard uptime. RebuildDataBackedBands applies
 * rehydration to inverter and battery raw bands and records the bands it could not restore as
 * errors.
 */
namespace Quanotia.Contracts.Telemetry
{
    using Quanotia.Bands;
    using NodaTime;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quanotia.Utils;

    public static class TelemetryExtensions
    {
        public static Duration GetRossUptimeDuration(this RossDeviceTelemetry rossDeviceTelemetry)
        {
            return Duration.FromMilliseconds(rossDeviceTelemetry.OuijaBoard.RossUpTimeMilliseconds);
        }

        public static Instant GetRossStartTimeInstant(this RossDeviceTelemetry rossDeviceTelemetry)
        {
            // Start time is timestamp minus uptime: a timestamp of 12:00:00 UTC with 3,600,000 ms
            // uptime gives 11:00:00 UTC. NodaTime's FromDateTimeUtc throws unless TimestampUtc has
            // DateTimeKind.Utc.
            return Instant.FromDateTimeUtc(rossDeviceTelemetry.TimestampUtc) - GetRossUptimeDuration(rossDeviceTelemetry);
        }

        public static IEnumerable<TelemetryFrame> AsTelemetry<T>(this IEnumerable<IDataFrame<T>> frames) 
            where T : DataBackedBand
        {
            // Output is sorted by band type name, not by time; OrderBy is stable, so frames
            // sharing a name keep their input order.
            return frames.Select(f => f.AsTelemetry())
                .OrderBy(f => f.Name);
        }

        public static TelemetryFrame AsTelemetry<T>(this IDataFrame<T> frame) where T : DataBackedBand
        {
            return new TelemetryFrame(frame.Data.GetType().Name, frame.TimestampUtc.ToDateTimeUtc(), frame.Data.ToBase64String());
        }

        public static IDataFrame<DataBackedBand> RehydrateFrame(this TelemetryFrame telemetryFrame, Instant rossStartTime)
        {
            var frameTime = Instant.FromDateTimeUtc(telemetryFrame.TimestampUtc);

            // The band name selects the metadata that knows how to decode this band type, and
            // rehydration is delegated to it.
            var metadata = BandForge.GetMetadataForBand(telemetryFrame?.Name);

            return metadata.RehydrateFrameHelper(telemetryFrame, rossStartTime);
        }

        public static IDataFrame<TBand> RehydrateFrameFor<TBand>(this TelemetryFrame telemetryFrame, Instant rossStartTime) where TBand:DataBackedBand, new ()
        {
            var frameTime = Instant.FromDateTimeUtc(telemetryFrame.TimestampUtc);

            // The third argument is the offset from device start: a frame at 11:00:05 with a start
            // of 11:00:00 gets 5 seconds.
            return new Frame<TBand>(frameTime, DataBackedBand.CreateBand<TBand>(telemetryFrame.Data),
                frameTime - rossStartTime);
        }

        public static void RebuildDataBackedBands(this RossDeviceTelemetry rossDeviceTelemetry)
        {
            var badBands = new List<TelemetryFrame>();

            // Computed once and shared by every inverter and battery frame, so all offsets are
            // measured from the same start instant.
            var rossStartTime = rossDeviceTelemetry.GetRossStartTimeInstant();

            if (rossDeviceTelemetry?.Inverter?.RawDataBands?.Count > 0)
            {
                var inverterBands = new List<IDataFrame<DataBackedBand>>();

                rossDeviceTelemetry.Inverter.RawDataBands.ForEach(f =>
                {
                    try
                    {
                        // Null frames and frames with null or blank data are set aside; any
                        // exception from rehydration also sends the frame to badBands instead of
                        // aborting the rebuild.
                        if (f == null || f.Data == null || string.IsNullOrWhiteSpace(f.Data))
                        {
                            badBands.Add(f);
                        }
                        else
                        {
                            inverterBands.Add(f.RehydrateFrame(rossStartTime));
                        }
                    }
                    catch
                    {
                        badBands.Add(f);
                    }
                });

                // DataBands is replaced only when raw bands exist; otherwise its existing value is
                // left as is.
                rossDeviceTelemetry.Inverter.DataBands = inverterBands;
            }

            if (rossDeviceTelemetry?.Batteries?.CommsUnits?.Count > 0)
            {
                foreach (var comm in rossDeviceTelemetry.Batteries.CommsUnits)
                {
                    // A comms unit without raw bands keeps its current DataBands.
                    if (comm.Value?.RawDataBands == null) continue;

                    var batteryBands = new List<IDataFrame<DataBackedBand>>();

                    comm.Value.RawDataBands.ForEach(f =>
                    {
                        try
                        {
                            // This check treats only null Data as bad, so a blank payload goes on
                            // to RehydrateFrame and is counted bad only if that throws.
                            if (f == null || f.Data == null)
                            {
                                badBands.Add(f);
                            }
                            else
                            {
                                batteryBands.Add(f.RehydrateFrame(rossStartTime));
                            }
                        }
                        catch
                        {
                            badBands.Add(f);
                        }
                    });

                    comm.Value.DataBands = batteryBands;
                }
            }

            // Errors are added only if no UnknownTelemetryBandType error is already present, so a
            // second call adds none; one error is made per distinct bad band name, and a null
            // frame contributes a null name.
            if (!rossDeviceTelemetry.Errors.Any(e => e.ErrorCode == ErrorCode.UnknownTelemetryBandType))
            {
                rossDeviceTelemetry.Errors.AddRange(badBands.Select(b => b?.Name).Distinct()
                    .Select(b => new ErrorTelemetry(ErrorCode.UnknownTelemetryBandType,
                        $"Invalid band found in telemetry: {b}", DateTime.UtcNow)));
            }
        }
    }
}
