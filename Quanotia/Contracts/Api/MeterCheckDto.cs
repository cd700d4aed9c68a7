/*
 * Records one meter check attempt: when it ran, which user ran it, and one pass/fail flag per
 * check.
 */
using System.Collections.Generic;
using NodaTime;

namespace Quanotia.Contracts.Api
{
    public class MeterCheckDto
    {
        public MeterCheckDto(Instant attemptDate, string runByUserId, IEnumerable<bool> meterCheckResults)
        {
            AttemptDate = attemptDate;
            RunByUserId = runByUserId;
            // The sequence is kept by reference, so a lazy sequence is enumerated again on each
            // read.
            MeterCheckResults = meterCheckResults;
        }

        public Instant AttemptDate { get; set; }
        public string RunByUserId { get; set; }
        public IEnumerable<bool> MeterCheckResults { get; set; }
    }
}
