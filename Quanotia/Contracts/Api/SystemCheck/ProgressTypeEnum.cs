using System;

namespace Quanotia.Contracts.Api.SystemCheck
{
    public enum ProgressTypeEnum
    {
        /// <summary>
        /// Explicit values, so reporting consumers can rely on the numbers.
        /// </summary>
        Log = 0,
        Progress = 1,
        Assert = 2,
        Exception = 3,
        Cancelled = 4,
        /// <summary>
        /// Used when something has gone badly wrong internally and reporting should be
        /// ceased. This lets the reporting UI stop polling an error endpoint constantly.
        /// </summary>
         Fatal = 5
    }
}
