/*
 * Adds an integer level to ErrorData. It is built either from the separate fields, which is the
 * constructor Json.NET uses, or by copying an existing ErrorData.
 */
using System;
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class ErrorModel : ErrorData
    {
        public enum Serverity
        {
            Verbose, Debug, Information, Warning, Error, Fatal
        }

        [JsonConstructor]
        public ErrorModel(ErrorCode errorCode,
                          string description,
                          DateTime? firstUtc,
                          DateTime? latestUtc,
                          ulong count,
                          int level)
            : base(errorCode, description, firstUtc, latestUtc, count)
        {
            Level = level;
        }

        /// <summary>
        /// Copies each field of data into the base. data must not be null, because its members are
        /// read in the base call.
        /// </summary>
        public ErrorModel(ErrorData data, int level)
            : base(data.ErrorCode, data.Description, data.FirstUtc, data.LatestUtc, data.Count)
        {
            Level = level;
        }

        public int Level {get;}
    }
}
