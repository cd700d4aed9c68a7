/*
 * Records an event message with its UTC time, an optional request id and a code. The code is
 * stored as int?, which lets it hold values outside EventCode; GetTypedCode maps it back only when
 * it names a defined member.
 */
using System;
using System.Linq;

namespace Quanotia.Contracts.Telemetry
{
    public class EventTelemetry
    {
        public EventTelemetry() { }

        public EventTelemetry(string message, DateTime whenUtc) 
            : this(null, null, message, whenUtc)
        { }

        public EventTelemetry(EventCode? code, string requestId, string message, DateTime whenUtc)
        {
            Code = code != null ? (int)code : (int?)null;
            RequestId = requestId;
            Message = message;
            WhenUtc = whenUtc;
        }

        public int? Code { get; set; }
        public string RequestId { get; set; }
        public string Message { get; set; }
        public DateTime WhenUtc { get; set; }

        /// <summary>
        /// Checks membership by scanning every EventCode value; a null Code or an undefined number
        /// gives null.
        /// </summary>
        public EventCode? GetTypedCode()
        {
            bool hasEventCode = Code.HasValue && Enum.GetValues(typeof(EventCode)).Cast<EventCode>().Contains((EventCode)Code);

            return hasEventCode ? (EventCode)Code : (EventCode?)null;
        }
    }
}
