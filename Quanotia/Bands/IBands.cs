using System;
using System.Collections.Generic;
using NodaTime;

namespace Quanotia.Bands
{
    /// <summary>
    /// Zero is Other, so a band with no method set reads as Other.
    /// </summary>
    public enum BandReadMethod
    {
        Other = 0,
        ModbusRegister = 1,
        ModbusFile = 2,
    }

    /// <summary>
    /// A band of data read from a device.
    /// </summary>
    public interface IBand
    {
        /// <summary>
        /// Lifetimes govern when a frame counts as fresh, stale or expired.
        /// </summary>
        Duration TimeToLive { get; }

        Duration FreshDuration { get; }

        Duration ReadPeriod { get; }

        /// <summary>
        /// The singleLine flag picks compact output for one-line log entries.
        /// </summary>
        string AsJsonForLogging(bool singleLine);
    }

    /// <summary>
    /// Collects writes for a band.
    /// </summary>
    public interface IBandWriter
    {
        /// <summary>
        /// Keyed by field name, so a second write to the same field overwrites the pending one.
        /// </summary>
        Dictionary<string, WriteRegister> PendingWrites { get; }

        Type GetBoundType();

        void SetFieldValue(string fieldName, string value);
    }

    /// <summary>
    /// A frame holding the data of a band.
    /// </summary>
    public interface IDataFrame<out T> : IFrame where T : class, IBand
    {
        /// <summary>
        /// Covariant, so a frame of a specific band can be used where a frame of IBand is expected.
        /// </summary>
        T Data { get; }
    }

    /// <summary>
    /// Timing information of a received frame.
    /// </summary>
    public interface IFrame
    {
        /// <summary>
        /// Recorded in UTC; convert to local time before showing it.
        /// </summary>
        Instant TimestampUtc { get; }

        /// <summary>
        /// Uptime is measured from the process start, and the At values below are offsets on that
        /// same clock.
        /// </summary>
        Duration CreationUptime { get; }

        Duration TimeToLive { get; }

        Duration FreshDuration { get; }

        Duration ReadPeriod { get; }

        Duration RefreshAt { get; }

        Duration StaleAt { get; }

        Duration ExpiresAt { get; }
    }

    /// <summary>
    /// The band which identifies the device.
    /// </summary>
    public interface IPrimaryBand : IBand
    {
        /// <summary>
        /// Identifies the device, so every bridge relies on it for its serial number and model.
        /// </summary>
        string SerialNumber { get; }

        string ModelName { get; }

        string GetFirmwareVersionString();
    }
}
