/*
 * Pairs a non-null band with its capture instant and its creation uptime, and derives refresh,
 * stale and expiry points on the uptime scale from the band's durations.
 */
using Newtonsoft.Json;
using NodaTime;
using System;

namespace Quanotia.Bands
{
    public class Frame<T>
        : IDataFrame<T>, IFrame
        where T: class, IBand
    {
        public Frame(Instant timestampUtc, T data, Duration creationUptime)
        {
            TimestampUtc = timestampUtc;
            Data = data ?? throw new ArgumentNullException(nameof(data));
            CreationUptime = creationUptime;
        }

        public string Name => typeof(T).Name;

        public Instant TimestampUtc { get; }

        public T Data { get; }

        /// <summary>
        /// The ignored members keep the JSON down to name, timestamp and data.
        /// </summary>
        [JsonIgnore]
        public Duration CreationUptime { get;}

        [JsonIgnore]
        public Duration TimeToLive => Data.TimeToLive;

        [JsonIgnore]
        public Duration FreshDuration => Data.FreshDuration;

        [JsonIgnore]
        public Duration ReadPeriod => Data.ReadPeriod;

        /// <summary>
        /// Example: a frame made at uptime 100 s over a band with a 10 s read period, 30 s
        /// freshness and a 2 minute life refreshes at 110 s, goes stale at 130 s and expires at 220
        /// s.
        /// </summary>
        [JsonIgnore]
        public Duration RefreshAt => CreationUptime + Data.ReadPeriod;

        [JsonIgnore]
        public Duration StaleAt => CreationUptime + Data.FreshDuration;

        [JsonIgnore]
        public Duration ExpiresAt => CreationUptime + Data.TimeToLive;
    }
}
