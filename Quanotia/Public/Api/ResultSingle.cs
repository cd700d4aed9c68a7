/*
 * Wraps a single result; the time-travel variant adds navigation metadata alongside it.
 */
using Newtonsoft.Json;

namespace Quanotia.Public.Api
{
    public class ResultSingle<T>
    {
        public ResultSingle(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }

    public sealed class ResultSingleWithTimeTravel<T> : ResultSingle<T>
    {
        public ResultSingleWithTimeTravel(T data, TimeTravelMetadata metadata)
            : base(data)
        {
            Metadata = metadata;
        }

        /// <summary>
        /// Order 100 makes Json.NET write Metadata after Data, whose order is unset.
        /// </summary>
        [JsonProperty(Order = 100)]
        public TimeTravelMetadata Metadata { get; }
    }
}
