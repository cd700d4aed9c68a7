/*
 * Holds a mutable success flag with an optional message. The parameterless constructor gives
 * Success false. GetSuccess returns a new instance with Success true and Message null.
 */
namespace Quanotia.Data.Models
{
    public class MethodResult
    {
        public MethodResult() { }

        public MethodResult(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public static MethodResult GetSuccess()
        {
            return new MethodResult {Success = true};
        }

        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
