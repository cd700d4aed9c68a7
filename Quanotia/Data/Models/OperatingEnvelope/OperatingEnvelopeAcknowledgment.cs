/*
 * Holds an envelope event id with optional UTC times for its confirmed start and finish; null
 * means that time is not recorded.
 */
using System;

namespace Quanotia.Data.Models.OperatingEnvelope
{
    public class OperatingEnvelopeAcknowledgment
    {
        public string EventId { get; set; }

        public DateTime? StartConfirmedUtc { get; set; }

        public DateTime? FinishConfirmedUtc { get; set; }
    }
}
