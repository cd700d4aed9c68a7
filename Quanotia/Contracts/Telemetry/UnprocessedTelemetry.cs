/*
 * Immutable pair of a UTC timestamp and a payload, held as a raw string or, in the generic form,
 * as a typed value; both are set only by the constructor.
 */
namespace Quanotia.Contracts.Telemetry
{
    using System;

    public class UnprocessedTelemetry
    {
        public UnprocessedTelemetry(DateTime timestampUtc, string data)
        {
            TimestampUtc = timestampUtc;
            Data = data;
        }

        public DateTime TimestampUtc { get; }

        public string Data { get; }
    }

    public class UnprocessedTelemetry<T>
    {
        public UnprocessedTelemetry(DateTime timestampUtc, T data)
        {
            TimestampUtc = timestampUtc;
            Data = data;
        }

        public DateTime TimestampUtc { get; }

        public T Data { get; }
    }
}
