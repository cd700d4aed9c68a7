/*
 * Inverter communication result; Untested is 0 and no member has value 1.
 */
namespace Quanotia.Contracts.Bluetooth
{
    public enum InverterCommunicationStatusEnum
    {
        Untested,
        /// <summary>
        /// Numbering continues from 2, so Degraded=3, Success=4, None=5 and Unknown=6.
        /// </summary>
        Failed = 2,
        Degraded,
        Success,
        None,
        Unknown
    }
}
