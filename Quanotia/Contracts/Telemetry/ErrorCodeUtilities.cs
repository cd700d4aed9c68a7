using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// A marker attribute with no members.
    /// </summary>
    public class ValidAsConversionErrorAttribute : Attribute
    { }

    /// <summary>
    /// Convenience methods for working with error codes.
    /// </summary>
    public static class ErrorCodeUtilities
    {
        /// <summary>
        /// Checks whether the error code is defined and returns null if it's
        /// not; suitable for UI display.
        /// </summary>
        public static string GetErrorCodeNameOrNull(uint errorCode)
        {
            // The cast to int is required because ErrorCode's underlying type is int. Values above
            // int.MaxValue wrap to negative and then come back as undefined.
            bool isDefined = Enum.IsDefined(typeof(ErrorCode), (int)errorCode);

            return !isDefined
                ? null
                : ((ErrorCode)errorCode).ToString();
        }
    }
}
