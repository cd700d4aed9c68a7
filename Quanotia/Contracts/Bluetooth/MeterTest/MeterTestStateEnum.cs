/*
 * Lists meter test states; Queued, the first member, is the zero default.
 */
namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    public enum MeterTestStateEnum
    {
        Queued,
        Running,
        Cancelled,
        Aborted,
        Complete,
        Faulted,
        Configuring,
        ELockout
    }
}
