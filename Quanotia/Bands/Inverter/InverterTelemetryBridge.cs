/*
 * Answers inverter-reader queries from a stored RossDeviceTelemetry snapshot and keeps its own
 * registry of band types that callers set up. Frame lookups search the snapshot's decoded
 * DataBands, while HasReadAllKnownBands compares the registry against those frames. The time
 * helpers turn UTC stamps into the product's local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Bands.Inverter;

public class InverterTelemetryBridge : IInverterTelemetryBridge
{
    public InverterTelemetryBridge(
        RossDeviceTelemetry rossDeviceTelemetry,
        ProductLocalTimeTelemetry telemetryLocalTime,
        IClock clock)
    {
        RossDeviceTelemetry = rossDeviceTelemetry ?? throw new ArgumentNullException(nameof(rossDeviceTelemetry));
        TelemetryLocalTime = telemetryLocalTime ?? throw new ArgumentNullException(nameof(telemetryLocalTime));
        Clock = clock ?? throw new ArgumentNullException(nameof(clock));
    }

    public RossDeviceTelemetry RossDeviceTelemetry { get; }

    public ProductLocalTimeTelemetry TelemetryLocalTime { get; }

    public IClock Clock { get; }

    /// <summary>
    /// An absent, empty or unparsable reported status all come out as Unknown.
    /// </summary>
    public InverterCommsStatus InverterCommunicationStatus
    {
        get
        {
            var status = InverterCommsStatus.Unknown;
            var reportedStatus = RossDeviceTelemetry.Inverter?.InverterCommsStatus;

            if (!string.IsNullOrEmpty(reportedStatus))
                if (!Enum.TryParse(reportedStatus, out status))
                    status = InverterCommsStatus.Unknown;
            return status;
        }
    }

    public string? GetRossDeviceId()
    {
        return RossDeviceTelemetry?.DeviceId;
    }

    /// <summary>
    /// With a time zone id the timestamp is converted through the system time zone; otherwise its
    /// distance from the telemetry's UTC timestamp is added to the reported local time, e.g. an
    /// item 30 s after the telemetry stamp maps to LocalTime plus 30 s.
    /// </summary>
    public DateTime? GetLocalTimeFromUtcTimestamp(DateTime? itemTimestampUtc)
    {
        if (!itemTimestampUtc.HasValue)
            return null;

        if (TelemetryLocalTime.TimeZone != null)
        {
            return TimeZoneInfo.ConvertTime(new DateTimeOffset(itemTimestampUtc.Value), TimeZoneInfo.FindSystemTimeZoneById(TelemetryLocalTime.TimeZone)).DateTime;
        }

        var offsetToTelemetryUtc = itemTimestampUtc.Value.Subtract(RossDeviceTelemetry.TimestampUtc).TotalSeconds;
        return TelemetryLocalTime.LocalTime.AddSeconds(offsetToTelemetryUtc);
    }

    /// <summary>
    /// Raw band names without BandForge metadata are dropped; the result is null when the telemetry
    /// has no raw bands.
    /// </summary>
    public List<Type> ListBandTypes()
    {
        return RossDeviceTelemetry?.Inverter?.RawDataBands?.Select(b =>
        {
            var metadata = BandForge.GetMetadataForBandOrNull(b.Name);
            if (metadata == null)
                return null;
            return metadata.Value.BandClass;
        }).Where(x => x != null).ToList();
    }

    /// <summary>
    /// Dictionary.Add throws if the type is already registered, so each band type can be set up
    /// only once until it is removed.
    /// </summary>
    public void SetupBand<T>(bool writeOnlyBand = false)
        where T : DataBackedBand, new()
    {
        InverterBands.Add(typeof(T), writeOnlyBand);
    }

    /// <summary>
    /// T1 is removed before T2 is added; removing a T1 that was never registered does nothing.
    /// </summary>
    public void OverrideBand<T1, T2>(bool writeOnlyBand = false)
        where T1 : DataBackedBand, new()
        where T2 : DataBackedBand, new()
    {
        RemoveBand<T1>();
        SetupBand<T2>(writeOnlyBand);
    }

    public List<string> ListSetupBands()
    {
        return InverterBands.Keys.Select(band => band.Name).ToList();
    }

    /// <summary>
    /// True when every band registered as not write-only has a latest frame of exactly that type;
    /// with no such bands it is true.
    /// </summary>
    public bool HasReadAllKnownBands()
    {
        return !InverterBands.Where(b => !b.Value)
                             .Select(b => b.Key)
                             .Except((GetAllLatestFrames() ?? Enumerable.Empty<IDataFrame<IBand>>())
                                     .Select(f => f.Data.GetType()))
                             .Any();
    }

    /// <summary>
    /// SingleOrDefault throws when more than one frame holds a T.
    /// </summary>
    public T? GetLatestBandDataFor<T>(bool includeStale = true)
        where T : class, IBand
    {
        var data = RossDeviceTelemetry?.Inverter?.DataBands?.SingleOrDefault(f => f.Data is T)?.Data;
        return data as T;
    }

    public IDataFrame<T>? GetLatestFrameFor<T>(bool includeStale = true)
        where T : class, IBand
    {
        var frame = RossDeviceTelemetry?.Inverter?.DataBands?.SingleOrDefault(f => f.Data is T);
        return frame as IDataFrame<T>;
    }

    public IEnumerable<IDataFrame<T>>? GetAllFramesFor<T>(Duration? sinceDuration)
        where T : class, IBand
    {
        return RossDeviceTelemetry?.Inverter?.DataBands?.Where(f => f.Data is T)
                                  .Select(f => f as IDataFrame<T>);
    }

    public IEnumerable<IDataFrame<IBand>>? GetAllLatestFrames()
    {
        return RossDeviceTelemetry?.Inverter?.DataBands;
    }

    /// <summary>
    /// Frames are compared by device uptime, not wall time: at uptime 100 s with a 15 s window the
    /// marker is 85 s, so a frame created at 90 s counts; with no bands the result is false.
    /// </summary>
    public bool HasRecentFrames(Duration sinceDuration)
    {
        var uptimeMarker = RossDeviceTelemetry.GetRossUptimeDuration() - sinceDuration;
        var hasRecentFrames = RossDeviceTelemetry?.Inverter?.DataBands?.Any(f => f.CreationUptime >= uptimeMarker);
        return hasRecentFrames.GetValueOrDefault();
    }

    public string? GetSerialNumber()
    {
        return RossDeviceTelemetry?.Inverter?.InverterSN;
    }

    public string? GetModelName()
    {
        return RossDeviceTelemetry?.Inverter?.ModelName;
    }

    public string? GetFirmwareVersionString()
    {
        return RossDeviceTelemetry?.Inverter?.FirmwareVersion;
    }

    /// <summary>
    /// Maps each set-up band type to its write-only flag; HasReadAllKnownBands ignores the
    /// write-only bands.
    /// </summary>
    private Dictionary<Type, bool> InverterBands { get; } = new Dictionary<Type, bool>();

    private void RemoveBand<T>()
        where T : DataBackedBand, new()
    {
        InverterBands.Remove(typeof(T));
    }
}
