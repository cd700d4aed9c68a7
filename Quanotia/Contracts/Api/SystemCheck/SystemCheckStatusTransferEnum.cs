namespace Quanotia.Contracts.Api.SystemCheck
{
    /// <summary>
    /// Transfer status of a whole check. The numbers are explicit, and only some states carry a
    /// description.
    /// </summary>
    public enum SystemCheckStatusTransferEnum
    {
        /// <summary>
        /// The test has been received from the web service and requested of the device.
        /// </summary>
        Queued = 0,

        Cancelled = 1,

        /// <summary>
        /// A request to cancel the test has been transmitted to the device.
        /// </summary>
        CancellationRequested = 2,

        /// <summary>
        /// The cancelled request has been received by the device.
        /// </summary>
        Cancelling = 3,

        /// <summary>
        /// The test has been repeatedly transmitted but it has not been received by the device.
        /// </summary>
        Waiting = 4,

        /// <summary>
        /// The test has been recieved by the device and is active.
        /// </summary>
        Active = 5,

        /// <summary>
        /// The test has a status of Complete from the device.
        /// </summary>
        Complete = 6,

        /// <summary>
        /// The system check did not start or was aborted by the system.
        /// </summary>
        Aborted = 7
    }
}
