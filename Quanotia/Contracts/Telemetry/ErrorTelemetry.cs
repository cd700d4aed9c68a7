/*
 * Records one error occurrence with a code, optional raw number, message and UTC times, and rolls
 * repeats into a running count through Again. Static helpers build message text: WithExceptionInfo
 * folds exception details into a message, and Amalgamate prefixes the code unless it is
 * GeneralError. FromGridTie and FromEMS map a raw error number onto an ErrorCode when the number
 * lies in a given range and names a defined member; otherwise they prefix the raw number to the
 * message.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class ErrorTelemetry
    {
        /// <summary>
        /// FirstUtc, Message, ErrorNumber and Count stay null here; GetComputedFirstUtc then falls
        /// back to LatestUtc.
        /// </summary>
        public ErrorTelemetry(ErrorCode errorCode, DateTime whenUtc)
        {
            ErrorCode = errorCode;
            LatestUtc = whenUtc;
        }

        public ErrorTelemetry(ErrorCode errorCode, string message, DateTime whenUtc)
        {
            ErrorCode = errorCode;
            Message = message;
            LatestUtc = whenUtc;
        }

        /// <summary>
        /// The exception text is merged into the message before chaining, so only the combined
        /// string is stored.
        /// </summary>
        public ErrorTelemetry(ErrorCode errorCode, string message, Exception ex, DateTime whenUtc)
            : this(errorCode, WithExceptionInfo(message, ex), whenUtc)
        { }

        /// <summary>
        /// Only used for serialisation (also ForTestsOnly.)
        /// </summary>
        [JsonConstructor]
        public ErrorTelemetry(
            ErrorCode errorCode,
            uint? errorNumber,
            string message,
            DateTime? firstUtc,
            DateTime latestUtc,
            ulong? count)
        {
            ErrorCode = errorCode;
            ErrorNumber = errorNumber;
            Message = message;
            FirstUtc = firstUtc;
            LatestUtc = latestUtc;
            Count = count;
        }

        /// <summary>
        /// GeneralError is the code that Amalgamate leaves unprefixed and that FromGridTie replaces
        /// with a code looked up from ErrorNumber.
        /// </summary>
        [JsonConverter(typeof(DefaultValueStringEnumConverter<ErrorCode>), ErrorCode.GeneralError)]
        public ErrorCode ErrorCode { get; }
        /// <summary>
        /// The only publicly settable property. FromGridTie reads it as the raw number to map.
        /// </summary>
        public uint? ErrorNumber { get; set; }
        public string Message { get; }
        public DateTime? FirstUtc { get; private set; }
        public DateTime LatestUtc { get; private set; }
        public ulong? Count { get; }

        /// <summary>
        /// Production code must never call this method; it exists to provide
        /// the ability to create out of normal fields (e.g. firstUtc being
        /// materially older than laterUtc) for tests to create certain
        /// preconditions ("Again" below being the mainstay in production code).
        /// </summary>
        public static ErrorTelemetry ForTestsOnly(ErrorCode errorCode, string message, DateTime? firstUtc, DateTime latestUtc, ulong? count)
        {
            return new ErrorTelemetry(errorCode, null, message, firstUtc, latestUtc, count);
        }

        /// <summary>
        /// Returns a new instance and leaves this one unchanged. Example: with FirstUtc and Count
        /// null, Again(t) gives FirstUtc t, LatestUtc t and Count 2; a following Again(u) gives
        /// FirstUtc t, LatestUtc u and Count 3.
        /// </summary>
        public ErrorTelemetry Again(DateTime whenUtc)
        {
            return new ErrorTelemetry(
                ErrorCode,
                ErrorNumber,
                Message,
                FirstUtc.HasValue ? FirstUtc : whenUtc,
                whenUtc,
                (Count ?? 1) + 1);
        }

        public string GetCodeAndMessage()
        {
            return Amalgamate(ErrorCode, Message);
        }

        /// <summary>
        /// Gives the earliest known time, treating a record without FirstUtc as first seen at
        /// LatestUtc.
        /// </summary>
        public DateTime GetComputedFirstUtc()
        {
            return FirstUtc ?? LatestUtc;
        }

        /// <summary>
        /// Example: GeneralError with "disk full" gives "disk full", while MissingErrorNumber gives
        /// "MissingErrorNumber: disk full".
        /// </summary>
        public static string Amalgamate(ErrorCode errorCode, string message)
        {
            return errorCode == ErrorCode.GeneralError
                ? message
                : $"{errorCode}: {message}";
        }

        /// <summary>
        /// Names the method in the top frame of the innermost exception's stack trace. Any
        /// exception while reading the trace, such as from a missing frame, yields "(Unknown)".
        /// </summary>
        public static string GetThrowingSpotInfo(Exception ex)
        {
            try
            {
                var frame = new StackTrace(ex.GetBaseException()).GetFrame(0);
                return frame.GetMethod().Name;
            }
            catch (Exception)
            {
                return "(Unknown)";
            }
        }

        /// <summary>
        /// A null exception returns msg unchanged. A NullReferenceException at the root gives msg
        /// with the type name and throwing method instead of the exception text. Otherwise the
        /// outer message is joined to the base message with " / " when they differ, and stands
        /// alone when they match.
        /// </summary>
        public static string WithExceptionInfo(string msg, Exception ex)
        {
            if (ex == null)
            {
                return msg;
            }

            if (ex.GetBaseException() is NullReferenceException)
            {
                return $"{msg}: NullReferenceException @ {GetThrowingSpotInfo(ex)}";
            }

            var inner = ex.Message;
            var @base = ex.GetBaseException().Message;
            var msgPart = inner != @base
                ? $"{inner} / {@base}"
                : inner;
            // When msg is null, only the outer message is returned, without the base part.
            return msg == null
                ? inner
                : $"{msg}: {msgPart}";
        }

        /// <summary>
        /// A code other than GeneralError is kept as it is. Only GeneralError is remapped from
        /// ErrorNumber within the EMSNotPro offset range, and the number, times and count are
        /// copied unchanged.
        /// </summary>
        public static ErrorTelemetry FromGridTie(ErrorTelemetry other)
        {
            var message = other.Message;
            ErrorCode code;
            if (other.ErrorCode != ErrorCode.GeneralError)
            {
                code = other.ErrorCode;
            }
            else
            {
                (message, code) = FromEMS(other.Message, other.ErrorNumber, other.ErrorNumber, ErrorCodeOffsets.EMSNotProStart, ErrorCodeOffsets.EMSNotProEnd);
            }

            return new ErrorTelemetry(code, other.ErrorNumber, message, other.FirstUtc, other.LatestUtc, other.Count);
        }

        /// <summary>
        /// original is used only in the message prefix; FromGridTie passes ErrorNumber for both
        /// numbers. Example: a null number with message "fault" gives MissingErrorNumber and ",
        /// fault", since a null uint? interpolates as empty.
        /// </summary>
        public static (string message, ErrorCode errorCode) FromEMS(string message, uint? cloudErrorNumber, uint? original, uint min, uint max)
        {
            var (matchesEMSFormat, errorCode) = FromEMSErrorNumber(cloudErrorNumber, min, max);

            if (!matchesEMSFormat)
            {
                message = $"{original}, {message}";
            }

            return (message, errorCode);
        }

        /// <summary>
        /// The checks run in order. No number gives MissingErrorNumber, a number outside min..max
        /// inclusive gives OutOfRangeErrorNumber, and an in-range number that names no ErrorCode
        /// member also gives OutOfRangeErrorNumber. Only a defined in-range number returns true
        /// with that code.
        /// </summary>
        public static (bool matchesEMSFormat, ErrorCode errorCode) FromEMSErrorNumber(uint? cloudErrorNumber, uint min, uint max)
        {
            if (!cloudErrorNumber.HasValue) return (false, ErrorCode.MissingErrorNumber);

            if (cloudErrorNumber < min || cloudErrorNumber > max) return (false, ErrorCode.OutOfRangeErrorNumber);

            // The value can easily be missing compared to the statements above and yet still match the range.  Hence the following check.
            if (!Enum.IsDefined(typeof(ErrorCode), (int)cloudErrorNumber.Value)) return (false, ErrorCode.OutOfRangeErrorNumber);

            return (true, (ErrorCode)cloudErrorNumber);
        }
    }
}
