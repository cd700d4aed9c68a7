/*
 * Immutable record of one error code with its description, first and latest UTC times and
 * occurrence count.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    public class ErrorData
    {
        public ErrorData(ErrorCode errorCode,
                         string description,
                         DateTime? firstUtc,
                         DateTime? latestUtc,
                         ulong count)
        {
            Description = description;
            ErrorCode = errorCode;
            FirstUtc = firstUtc;
            LatestUtc = latestUtc;
            Count = count;
        }

        /// <summary>
        /// Computed on each read, so it always follows ErrorCode. An undefined enum value prints as
        /// its number.
        /// </summary>
        public string Type
        {
            get => ErrorCode.ToString();
        }

        public string Description { get; }

        public ErrorCode ErrorCode {get;}

        public DateTime? FirstUtc {get;}

        public DateTime? LatestUtc {get;}

        public ulong Count {get;}
    }
}
