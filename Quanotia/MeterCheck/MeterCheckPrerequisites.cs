/*
 * Reports whether a device is ready for a meter check and, when it isn't, the error code behind
 * that.
 */
using Quanotia.Contracts.Bluetooth.MeterTest;

namespace Quanotia.MeterCheck
{
    public class MeterCheckPrerequisites
    {
        public bool IsHealthy { get; set; }
        public MeterTestErrorCode? ErrorCode { get; set; }

        public MeterCheckPrerequisites(bool isHealthy, MeterTestErrorCode? errorCode)
        {
            IsHealthy = isHealthy;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Leaves IsHealthy false and ErrorCode null until they are set.
        /// </summary>
        public MeterCheckPrerequisites()
        {
        }
    }
}
